// Stand-in for GoKit (prime31 tween library): the easing curves behind GoEaseType.
using System;

/// <summary>
/// Penner-style easing functions: t elapsed time, b start value, c total change, d duration.
/// </summary>
internal static class GoEasing
{
	private const float HalfPi = (float)(Math.PI / 2);
	private const float BackOvershoot = 1.70158f;

	public static Func<float, float, float, float, float> forType(GoEaseType easeType)
	{
		switch (easeType)
		{
			case GoEaseType.SineIn: return (t, b, c, d) => -c * MathF.Cos(t / d * HalfPi) + c + b;
			case GoEaseType.SineOut: return (t, b, c, d) => c * MathF.Sin(t / d * HalfPi) + b;
			case GoEaseType.SineInOut: return (t, b, c, d) => -c / 2 * (MathF.Cos(MathF.PI * t / d) - 1) + b;
			case GoEaseType.QuadIn: return (t, b, c, d) => c * power(t / d, 2) + b;
			case GoEaseType.QuadOut: return (t, b, c, d) => c * (1 - power(1 - t / d, 2)) + b;
			case GoEaseType.QuadInOut: return (t, b, c, d) => c * inOut(t / d, 2) + b;
			case GoEaseType.CubicIn: return (t, b, c, d) => c * power(t / d, 3) + b;
			case GoEaseType.CubicOut: return (t, b, c, d) => c * (1 - power(1 - t / d, 3)) + b;
			case GoEaseType.CubicInOut: return (t, b, c, d) => c * inOut(t / d, 3) + b;
			case GoEaseType.QuartInOut: return (t, b, c, d) => c * inOut(t / d, 4) + b;
			case GoEaseType.ExpoIn: return (t, b, c, d) => t <= 0 ? b : c * MathF.Pow(2, 10 * (t / d - 1)) + b;
			case GoEaseType.ExpoOut: return (t, b, c, d) => t >= d ? b + c : c * (1 - MathF.Pow(2, -10 * t / d)) + b;
			case GoEaseType.CircInOut: return (t, b, c, d) => c * circInOut(t / d) + b;
			case GoEaseType.BackIn: return (t, b, c, d) => c * backIn(t / d) + b;
			case GoEaseType.BackOut: return (t, b, c, d) => c * (1 - backIn(1 - t / d)) + b;
			case GoEaseType.BackInOut: return (t, b, c, d) => c * backInOut(t / d) + b;
			case GoEaseType.BounceOut: return (t, b, c, d) => c * bounceOut(t / d) + b;
			case GoEaseType.Punch: return (t, b, c, d) => c * punch(t / d) + b;
			default: return (t, b, c, d) => c * t / d + b;
		}
	}

	private static float power(float x, int n) => MathF.Pow(x, n);

	/// <summary>Accelerates to the midpoint with x^n and mirrors it after.</summary>
	private static float inOut(float x, int n) => x < 0.5f ? power(2 * x, n) / 2 : 1 - power(2 - 2 * x, n) / 2;

	private static float circInOut(float x)
	{
		x = Math.Clamp(x, 0f, 1f);
		return x < 0.5f
			? (1 - MathF.Sqrt(1 - 4 * x * x)) / 2
			: (MathF.Sqrt(1 - power(2 - 2 * x, 2)) + 1) / 2;
	}

	private static float backIn(float x) => x * x * ((BackOvershoot + 1) * x - BackOvershoot);

	private static float backInOut(float x)
	{
		const float s = BackOvershoot * 1.525f;
		return x < 0.5f
			? power(2 * x, 2) * ((s + 1) * 2 * x - s) / 2
			: (power(2 * x - 2, 2) * ((s + 1) * (2 * x - 2) + s) + 2) / 2;
	}

	private static float bounceOut(float x)
	{
		const float n = 7.5625f, d = 2.75f;
		if (x < 1 / d) return n * x * x;
		if (x < 2 / d) return n * (x -= 1.5f / d) * x + 0.75f;
		if (x < 2.5f / d) return n * (x -= 2.25f / d) * x + 0.9375f;
		return n * (x -= 2.625f / d) * x + 0.984375f;
	}

	/// <summary>Swings past the end value and decays back to the start: 0 at both ends.</summary>
	private static float punch(float x) => x <= 0 || x >= 1 ? 0 : MathF.Pow(2, -10 * x) * MathF.Sin(x * 2 * MathF.PI / 0.3f);
}
