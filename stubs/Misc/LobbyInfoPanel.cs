// Replacement for Prototype.NetworkLobby.LobbyInfoPanel (an info panel: shows its text and a button that closes it and calls the callback).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Prototype.NetworkLobby
{
    public class LobbyInfoPanel : MonoBehaviour
    {
        public Text infoText;
        public Text buttonText;
        public Button singleButton;

        public void Display(string info, string buttonInfo, UnityAction buttonClbk)
        {
            infoText.text = info;
            buttonText.text = buttonInfo;
            singleButton.onClick.RemoveAllListeners();
            if (buttonClbk != null)
                singleButton.onClick.AddListener(buttonClbk);
            singleButton.onClick.AddListener(() => gameObject.SetActive(false));
            gameObject.SetActive(true);
        }
    }
}
