using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/ScenarioSO")]
public class ScenarioSO:CustomScriptable<ScenarioName>
{
	public override void SetValue(ScenarioName val)
	{
		base.SetValue(val);
		// The base call runs first, then the reactive value is set so subscribers see the new
		// scenario.
		_runtimeValue.Value = val;
	}
}
