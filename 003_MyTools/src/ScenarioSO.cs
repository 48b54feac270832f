using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/ScenarioSO")]
public class ScenarioSO:CustomScriptable<ScenarioName>
{
	public override void SetValue(ScenarioName val)
	{
		if (_lock.Value) { return; }
		// The reactive value is set so subscribers see the new scenario.
		_runtimeValue.Value = val;
	}
}
