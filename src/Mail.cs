using UnityEngine;

/// <summary>
/// Mail button of the start screen.
/// </summary>
public class Mail : MonoBehaviour
{
    public GameObject unReadMailTip;

    public void SetUnReadMailTip()
    {
        unReadMailTip.SetActive(true);
    }
}
