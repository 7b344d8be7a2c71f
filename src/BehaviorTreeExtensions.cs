using BehaviorDesigner.Runtime;

/// <summary>
/// The game's helper over Behavior Designer trees: sets a variable only when the tree declares it, so
/// code shared by several kinds of avatar can set what only some of their trees have.
/// </summary>
public static class BehaviorTreeExtensions
{
	public static void SetVariableValueSafe(this Behavior tree, string name, object value)
	{
		if (tree != null && tree.GetVariable(name) != null)
		{
			tree.SetVariableValue(name, value);
		}
	}
}
