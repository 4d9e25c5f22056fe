// A plain stand-in for the Boo and UnityScript runtime helpers that the compiled scripts call, not
// those runtimes: only these members.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static object GetProperty(object target, string name) => target.GetType().GetProperty(name).GetValue(target);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public abstract class ValueTypeChange
		{
			public abstract void Propagate();
		}

		/// <summary>
		/// Writes a changed value back to the member of the target it was read from.
		/// </summary>
		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target, value;
			readonly string member;

			public MemberValueTypeChange(object target, string member, object value) => (this.target, this.member, this.value) = (target, member, value);

			public override void Propagate() => target.GetType().GetProperty(member).SetValue(target, value);
		}

		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (var change in changes)
			{
				change.Propagate();
			}
		}
	}
}
