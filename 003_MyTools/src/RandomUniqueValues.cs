/*
 * Hands out values from a queue of unique random integers, built by SetRandom or Reset. When the
 * queue runs out, Dequeue either rebuilds it with the stored settings or returns a fixed fallback.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/Randoms")]
public class RandomUniqueValues : ScriptableObject,ISerializationCallbackReceiver
{
    [SerializeField] int _initialValue = 1;
    [SerializeField] int _minValue;
    [SerializeField] int _maxValue;

    UniqueRandomIntegers _uniqueRandomIntegers; 

    [SerializeField] bool resetOnRunout;
    [SerializeField] int _valueOnRunout;
    /// <summary>
    /// SetRandom or Reset must run before Peek or Dequeue, since the queue field starts unset.
    /// </summary>
    public void SetRandom(int size)
    {
        _uniqueRandomIntegers = new UniqueRandomIntegers(size, _minValue, _maxValue);
    }
    public void SetRandom(int size,int min,int max)
    {
        _uniqueRandomIntegers = new UniqueRandomIntegers(size, min, max);
    }
    /// <summary>
    /// Peek also removes the value it returns, but it never rebuilds, so an empty queue gives
    /// _valueOnRunout.
    /// </summary>
    public int Peek()
    {
       if(_uniqueRandomIntegers.Any())
       {
           return _uniqueRandomIntegers.Dequeue();
       }
       else
        {
           return _valueOnRunout;
       }
    }
    public int Dequeue()
    {
       if(_uniqueRandomIntegers.Any())
       {
           return _uniqueRandomIntegers.Dequeue();
       }
       else if(resetOnRunout)
       {
           Reset();
           return _uniqueRandomIntegers.Dequeue();
       }
       else
       {
           return _valueOnRunout;
       }
    }
    /// <summary>
    /// Passes _initialValue in the place where SetRandom passes size, along with the stored min and
    /// max.
    /// </summary>
    public void Reset()
    {
       
        _uniqueRandomIntegers = new UniqueRandomIntegers(_initialValue, _minValue, _maxValue);
    }



    public void OnBeforeSerialize()
    {

    }
    public void OnAfterDeserialize()
    {

    }
}
