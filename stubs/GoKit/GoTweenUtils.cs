// Stand-in for GoKit (prime31 tween library): reflection helpers for tweening members by name.
using System;
using System.Reflection;

public static class GoTweenUtils
{
	/// <summary>
	/// A getter delegate (a Func&lt;V&gt;) over the target's public property or field of that
	/// name; a dotted name ("a.b") walks through members. Null when there is no readable member.
	/// </summary>
	public static T getterForProperty<T>(object target, string propertyName) where T : Delegate
	{
		var invoke = typeof(T).GetMethod("Invoke");
		if (invoke.GetParameters().Length != 0 || invoke.ReturnType == typeof(void))
			return null;
		if (!resolve(target, propertyName, out object owner, out MemberInfo member) || !canAccess(member, false))
			return null;
		return (T)make(nameof(makeGetter), invoke.ReturnType, owner, member);
	}

	/// <summary>A setter delegate (an Action&lt;V&gt;) over the target's member; see getterForProperty.</summary>
	public static T setterForProperty<T>(object target, string propertyName) where T : Delegate
	{
		var parameters = typeof(T).GetMethod("Invoke").GetParameters();
		if (parameters.Length != 1)
			return null;
		if (!resolve(target, propertyName, out object owner, out MemberInfo member) || !canAccess(member, true))
			return null;
		return (T)make(nameof(makeSetter), parameters[0].ParameterType, owner, member);
	}

	private static object make(string factory, Type valueType, object owner, MemberInfo member)
	{
		var method = typeof(GoTweenUtils).GetMethod(factory, BindingFlags.NonPublic | BindingFlags.Static);
		return method.MakeGenericMethod(valueType).Invoke(null, new[] { owner, member });
	}

	private static Func<V> makeGetter<V>(object owner, MemberInfo member) => () => convert<V>(read(owner, member));

	private static Action<V> makeSetter<V>(object owner, MemberInfo member)
	{
		var memberType = member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;
		return value =>
		{
			object converted = memberType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, memberType);
			if (member is PropertyInfo p)
				p.SetValue(owner, converted);
			else
				((FieldInfo)member).SetValue(owner, converted);
		};
	}

	private static V convert<V>(object value) => value is V typed ? typed : (V)Convert.ChangeType(value, typeof(V));

	private static object read(object owner, MemberInfo member) =>
		member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);

	private static bool canAccess(MemberInfo member, bool write)
	{
		if (member is PropertyInfo property)
			return write ? property.GetSetMethod() != null : property.GetGetMethod() != null;
		return !write || !((FieldInfo)member).IsInitOnly;
	}

	/// <summary>Walks a possibly dotted member path to the object holding the last member.</summary>
	private static bool resolve(object target, string path, out object owner, out MemberInfo member)
	{
		owner = target;
		member = null;
		if (target == null || string.IsNullOrEmpty(path))
			return false;
		var names = path.Split('.');
		for (int i = 0; i < names.Length; i++)
		{
			if (i > 0)
				owner = read(owner, member);
			if (owner == null || (member = findMember(owner.GetType(), names[i])) == null)
				return false;
		}
		return true;
	}

	private static MemberInfo findMember(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		for (var t = type; t != null; t = t.BaseType)
		{
			MemberInfo member = t.GetProperty(name, flags) ?? (MemberInfo)t.GetField(name, flags);
			if (member != null)
				return member;
		}
		return null;
	}
}
