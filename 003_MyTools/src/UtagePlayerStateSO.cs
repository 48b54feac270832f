using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/UtagePlayerStateSO")]
public class UtagePlayerStateSO : CustomScriptable<UtagePlayerState>
{
	public override void SetValue(UtagePlayerState val)
	{
		if (_lock.Value) { return; }
		// The reactive value is pushed so subscribers are notified.
		_runtimeValue.Value = val;
	}
}
