using System;

namespace Spine {
	public class Animation {
		internal ExposedList<Timeline> timelines;
		internal float duration;
		internal string name;

		public Animation (string name, ExposedList<Timeline> timelines, float duration) {
			if (name == null)
				throw new ArgumentNullException("name cannot be null.");

			if (timelines == null) throw new ArgumentNullException("timelines cannot be null.");
			this.name = name;
			this.timelines = timelines;
			this.duration = duration;
		}

		public string Name { get { return name; } }
		public ExposedList<Timeline> Timelines { get { return timelines; } set { timelines = value; } }
		public float Duration { get { return duration; } set { duration = value; } }

		/// <summary>Applies all the animation's timelines to the specified skeleton.</summary>
		/// <param name="loop">If true, the animation repeats after the duration.</param>
		/// <param name="events">May be null to ignore fired events.</param>
		public void Apply (Skeleton skeleton, float lastTime, float time, bool loop, ExposedList<Event> events) {
			if (skeleton == null)
				throw new ArgumentNullException("skeleton cannot be null.");

			// With looping, time and lastTime wrap into [0, duration), e.g. 7.5 with duration 3
			// becomes 1.5; a zero duration skips the wrap to avoid dividing by zero.
			if (loop && duration != 0) {
				time %= duration;
				lastTime %= duration;
			}
			ExposedList<Timeline> timelines = this.timelines;
			// Apply runs every timeline at full weight, alpha 1; Mix does the same wrap but passes
			// its alpha through.
			for (int i = 0, n = timelines.Count; i < n; i++)
				timelines.Items[i].Apply(skeleton, lastTime, time, events, 1);
		}

		/// <summary>Applies all the animation's timelines to the specified skeleton, mixed by alpha.</summary>
		/// <param name="loop">If true, the animation repeats after the duration.</param>
		/// <param name="events">May be null to ignore fired events.</param>
		public void Mix (Skeleton skeleton, float lastTime, float time, bool loop, ExposedList<Event> events, float alpha) {
			if (skeleton == null) throw new ArgumentNullException("skeleton cannot be null.");

			if (loop) {
				if (duration != 0) {
					time %= duration;
					lastTime %= duration;
				}
			}
			ExposedList<Timeline> timelines = this.timelines;
			for (int i = 0, n = timelines.Count; i < n; i++) timelines.Items[i].Apply(skeleton, lastTime, time, events, alpha);
		}

		/// <param name="values">The keyframe values.</param>
		/// <param name="step">The number of values per keyframe.</param>
		/// <returns>Index into values after the keyframes.</returns>
		internal static int binarySearch (float[] values, float target, int step) {
			int low = 0;
			// high is the last keyframe index that can start a search: with 4 frames of step 2,
			// values.Length is 8 and high is 2.
			int high = values.Length / step - 2;
			// With only two keyframes the answer is always the second, at index step.
			if (high == 0) return step;
			int current = (int)((uint)high >> 1);
			while (true) {
				// Compares the time held at the first value of each frame and narrows to the first
				// frame whose time is greater than target.
				if (values[(current + 1) * step] <= target)
					low = current + 1;
				else
					high = current;
				// Returns the start index of the frame after low, so the caller interpolates
				// between the frame at index minus step and this one.
				if (low == high) return (low + 1) * step;
				current = (int)((uint)(low + high) >> 1);
			}
		}

		internal static int binarySearch (float[] values, float target) {
			int low = 0;
			int high = values.Length - 2;
			// Same search with a step of one: returns the index of the first value greater than
			// target.
			if (high == 0) return 1;
			int current = (int)((uint)high >> 1);
			while (true) {
				if (values[current + 1] <= target)
					low = current + 1;
				else
					high = current;
				if (low == high) return low + 1;
				current = (int)((uint)(low + high) >> 1);
			}
		}

		/// <summary>
		/// Returns the first frame start whose value exceeds target, or -1 when none does.
		/// </summary>
		internal static int linearSearch (float[] values, float target, int step) {
			for (int i = 0, last = values.Length - step; i <= last; i += step)
				if (values[i] > target) return i;
			return -1;
		}
	}
}
