using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/UtagePlayerStateSO")]
public class UtagePlayerStateSO : CustomScriptable<UtagePlayerState>
{
	public override void SetValue(UtagePlayerState val)
	{
		base.SetValue(val);
		// The base call runs first, then the reactive value is pushed so subscribers are notified.
		_runtimeValue.Value = val;
	}
}
