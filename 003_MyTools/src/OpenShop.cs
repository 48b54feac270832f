/*
 * Handles buying two items. The total is each wanted quantity times its price, summed. CanBuy
 * compares that total with current money, and Buy deducts an amount and adds the wanted quantities
 * to owned stock.
 */
using UnityEngine;
using NodeCanvas.Framework;


class OpenShop : MonoBehaviour
{
    //　めっちゃくちゃ直接的
    //　残金の引用 ここから値を引きます
    [SerializeField] ScriptableInt _currentMoney;


    [SerializeField] ScriptableInt _wantA;
    [SerializeField] ScriptableInt _wantB;
    [SerializeField] ScriptableInt _priceA;
    [SerializeField] ScriptableInt _priceB;
    [SerializeField] ScriptableInt _hasA;
    [SerializeField] ScriptableInt _hasB;

  
    public void Initialize()
    {
        _wantA.Initialize();
        _wantB.Initialize();
    }
    public int Calculate()
    {
        // With 2 wanted at price 100 and 1 wanted at 300, the total is 200 + 300 = 500.
        int prefixA = _wantA.GetValue() * _priceA.GetValue();
        int prefixB = _wantB.GetValue() * _priceB.GetValue();
        return prefixA + prefixB;
    }
    public Status CanBuy(int ammount)
    {
        if(_currentMoney.GetValue() >= ammount)
        {
            return Status.Success;
        }
        else
        {
            return Status.Failure;
        }
    }
    /// <summary>
    /// Buy does not check funds itself, so CanBuy is expected to run first with the same amount.
    /// </summary>
    public void Buy(int ammout)
    {
        _currentMoney.AddValue(-ammout);
        _hasA.AddValue(_wantA.GetValue());
        _hasB.AddValue(_wantB.GetValue());

    }

    
  
}
