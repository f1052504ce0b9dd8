using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Confirm dialog: sure runs onSure, cancel runs onCancel when there is one; both close it.
/// </summary>
public class TipMessage : MonoBehaviour
{
    public Text tipText;
    public Button sureBtn;
    public Button cancelBtn;
    private UnityAction onSure;
    private UnityAction onCancel;

    private void Awake()
    {
        sureBtn.onClick.AddListener(() => SetClose(onSure));
        cancelBtn.onClick.AddListener(() => SetClose(onCancel));
    }

    public void showTips(string tip, UnityAction onSure, UnityAction onCancel)
    {
        tipText.text = tip;
        this.onSure = onSure;
        this.onCancel = onCancel;
        gameObject.SetActive(true);
    }

    private void SetClose(UnityAction action)
    {
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
    }
}
