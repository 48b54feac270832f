/*
 * Sets every assigned ScriptableInt back to its default by calling ResetValue; an empty slot
 * throws.
 */
namespace MyTools.Option{
    using UnityEngine;
    public class DefaultVolume:MonoBehaviour
    {
      [SerializeField] ScriptableInt[] SOs = new ScriptableInt[3];
        public void DefaultBack(){
            foreach(var SO in SOs)
            {
                SO.ResetValue();
            }
        }
    }
   
}
