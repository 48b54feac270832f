/*
 * Sets a percentage progress value from how many of a list of boolean flags are true, recomputing
 * whenever any flag changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

public class ProgressCheck : MonoBehaviour
{
    [SerializeField] List<ScriptableBool> scriptableBools  = new List<ScriptableBool>();
    [SerializeField] ScriptableInt _progress;

    List<IReadOnlyReactiveProperty<bool>> boolList = new List<IReadOnlyReactiveProperty<bool>>();
    int max = 100;
    // Start is called before the first frame update
    void Start()
    {
        scriptableBools.ForEach(x => boolList.Add(x.RuntimeValue) );

        Observable.Merge( boolList)
        .Subscribe(x=> Progress())
        .AddTo(this);
    }

    void Progress()
    {
       // Each true flag is worth 100 / count and the result is rounded up: with 2 of 3 true, 66.67
       // becomes 67.
       float Ammount = (float)max / (float)boolList.Count;
       var trueAmmount = boolList.Where(x=> x.Value).Count();
       var result =( Ammount * trueAmmount);
       _progress.SetValue(Mathf.CeilToInt(result));
    }

}
