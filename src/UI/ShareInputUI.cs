/*
 * Opens an editable share text. Start fills the field with localized text 5 followed by a fixed
 * link. OK shows the loading overlay, passes the edited text to ShareTool and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using Pet.Data;
using EvtaRio.Library;

namespace Pet.UI
{
    public class ShareInputUI : MonoBehaviour
    {
        #region ª«¥ó
        public InputField input;
        #endregion

        #region Unity¤¶­±¨ç¦¡
        // Use this for initialization
        void Start()
        {
            input.text = StaticBase<int, LocalizedTextData, LocalizedTextDataManager>.Instance.Find(5).Text;
            input.text += "http://pet-share.example/PetShare.html\n\n";
        }
        #endregion

        #region UI¶¤É¨Æ¥ó
        public void OnClickClose()
        {
            Destroy(this.gameObject);
        }

        public void OnClickOK()
        {
            UI.LoadingUI.Enable();
            ShareTool.Instance.Share(input.text);
            OnClickClose();
        }
        #endregion
    }
}
