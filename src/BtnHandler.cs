/*
 * Forwards a press on a UI element to the music game's manager. The button type chosen in the
 * inspector picks one of four listener methods. The press is taken at pointer-down, not on
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnHandler : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    BtnType btnType;

    public enum BtnType
    {
        BUTTON_01,
        BUTTON_02,
        BUTTON_03,
        BUTTON_04,
        NONE
    };

    public void OnPointerDown(PointerEventData eventData)
    {
        // The names are offset by one: BUTTON_01 calls the 00 listener, and so on up to BUTTON_04
        // calling the 03 listener. NONE matches no case and does nothing.
        switch (btnType)
        {
            case BtnType.BUTTON_01:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton00Listener();
                break;
            case BtnType.BUTTON_02:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton01Listener();
                break;
            case BtnType.BUTTON_03:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton02Listener();
                break;
            case BtnType.BUTTON_04:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton03Listener();
                break;
        }
    }
}
