/*
 * Generic ScriptableObject holding a reactive runtime value, a reactive lock flag and a serialized
 * initial value. After each deserialization it unlocks and resets to the initial value through
 * SetValue, so what actually gets stored depends on the subclass override. OnEnable registers the
 * asset in the save list and the persistence list according to its flags. Save and Load use the
 * key "Value_" plus the asset name.
 */
using UnityEngine;
using UniRx;
using MyTools.SaveManager;

public class CustomScriptable<T> :ScriptableObject , ISerializationCallbackReceiver,ISavable,IPersistSO
{   
    [SerializeField] protected ReactiveProperty<T> _runtimeValue =new ReactiveProperty<T>();
    protected BoolReactiveProperty _lock =new BoolReactiveProperty();
    [SerializeField] protected T InitialValue;

    [SerializeField] protected bool isSavable;
    [SerializeField] protected bool isPersist;
    [SerializeField] protected bool isSystemData;

    public IReadOnlyReactiveProperty<T> RuntimeValue => _runtimeValue;
    public IReadOnlyReactiveProperty<bool> LockState => _lock;

    public virtual bool IsLocked() => _lock.Value;

    public T GetValue()=> _runtimeValue.Value;
    /// <summary>
    /// The base never stores the value; subclasses refuse writes while locked and assign
    /// _runtimeValue.
    /// </summary>
    public virtual void SetValue(T val)
    {
        if(_lock.Value) return;
    }

    public virtual void ForceNotify()
    {
        // Re-emits the current value so subscribers run even though the value did not change.
        _runtimeValue.SetValueAndForceNotify(_runtimeValue.Value);
    }
    
    public virtual void SetLock(bool check)
    {
        _lock.Value = check;
    }

    public virtual void ReverseLock()=> SetLock(!IsLocked());

    public virtual void ResetValue()
    {
        SetValue(InitialValue);
    }

    public virtual void Initialize()
    {
        SetLock(false);
        ResetValue();
    }

    public virtual void OnAfterDeserialize()
    {
        Initialize();
    }

    public virtual void OnBeforeSerialize()
    {
        
    }

    public virtual void OnEnable()
    {
        if(isSavable)
        MyTools.SaveManager.ScriptableSaveList.AddList(this);

        if(isPersist)
        ScriptablePersistanceList.AddList(this);
    }

    public virtual void Save(string index = "")
    {
        // System data always passes an empty index in place of the slot index.
        SaveManager.Save<T>(GetSaveKey(),GetValue(), isSystemData ? string.Empty :index);
    }

    public virtual void Load(string index = "")
    {
        // The loaded value goes through SetValue, so any lock check in an override applies to
        // loading too.
        SetValue(SaveManager.Load<T>(GetSaveKey(),InitialValue, isSystemData ? string.Empty :index));
    }

    public virtual string SaveKeyPrefix => "Value_";
    public virtual string GetSaveKey()
    {
        return SaveKeyPrefix + this.name;
    }
}
