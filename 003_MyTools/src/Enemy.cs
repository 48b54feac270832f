/*
 * Displays one enemy slot. Initialize or BossInitialize stores the EnemyModel, makes the
 * CanvasGroup visible and clickable, sets the portrait at its native size and writes a
 * level-and-name label. Dismiss hides the slot again. Components are looked up on first use and
 * then cached.
 */
using Cysharp.Threading.Tasks;
using DarkTonic.MasterAudio;
using MyTools.CustomLocalizer;
using ReactiveUI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using static DataTypeExtenstions;
using static MyTools.CustomLocalizer.LocalizedDictionaly;

public class Enemy : MonoBehaviour
{
    Image _image;
    CanvasGroup _canvasGroup;
    TextMeshProUGUI _label;
    public EnemyModel EnemyParameter { get; set; }

    public void Initialize(EnemyModel enemyModel)
    {
        EnemyParameter = enemyModel;
        CanvasOn();
        SetImage(EnemyParameter);
        SetName(EnemyParameter.Lv, EnemyParameter.Name);
    }

    public void BossInitialize(EnemyModel enemyModel, bool isFirst)
    {
        EnemyParameter = enemyModel;
        CanvasOn();
        SetImage(EnemyParameter);

        // When isFirst is true, the boss is labeled with the localized entry for ID "99" instead
        // of its own name.
        var id = EnemyIDtoLocalizedString("99");
        var name = isFirst? id:EnemyParameter.Name;

        SetName(EnemyParameter.Lv, name);
    }

    void CanvasOn()
    {
        _canvasGroup = _canvasGroup ?? GetComponent<CanvasGroup>();
        _canvasGroup.alpha = 1.0f;
        _canvasGroup.blocksRaycasts = true;
    }

    void SetImage(EnemyModel enemyModel)
    {
        _image = _image ?? GetComponent<Image>();
        _image.sprite = enemyModel.Portrait;
        _image.SetNativeSize();
    }

    void SetName(int lv, string name)
    {
        _label = _label ?? GetComponentInChildren<TextMeshProUGUI>();
        // The label has two lines, for example "Lv:5 " followed by the name.
        _label.text = $"Lv:{lv} \n{name}";
    }

    public void Dismiss()
    {
        // Unlike the other helpers, this one fetches the CanvasGroup on every call.
        _canvasGroup = GetComponent<CanvasGroup>();
        _canvasGroup.alpha = 0.0f;
        _canvasGroup.blocksRaycasts = false;
    }
}
