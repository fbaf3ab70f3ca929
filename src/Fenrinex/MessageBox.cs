/*
 * Shows a dialog with a title, a message and either Yes/No or a single Ok button, then reports the
 * clicked button to a one-shot callback. Show fills the texts, picks which buttons are visible and
 * activates the child panel. Each click handler hides the panel and then invokes the callback
 * stored by the most recent Show. Button listeners are attached in OnEnable and cleared in
 * OnDisable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Fenrinex {
    public class MessageBox : MonoBehaviour {
        /// <summary>
        /// Set in Awake, so if several MessageBox components exist, the one that awoke last is the
        /// one reached through this field.
        /// </summary>
        public static MessageBox instance;

        public Text _title;
        public Text _message;
        public Button no;
        public Button ok;
        public Button yes;

        /// <summary>
        /// Replaced on every Show, so an unanswered earlier callback is dropped. Null is accepted,
        /// because each click handler checks it before invoking.
        /// </summary>
        System.Action<MessageBox.MessageResult> _callback;

        GameObject panel;

        /// <summary>
        /// Numbering starts at 1, so No is 2 and Ok is 3, and the default value 0 matches no
        /// member.
        /// </summary>
        public enum MessageResult {
            Yes = 1,
            No,
            Ok
        };

        public enum Type {
            YesNo,
            OkOnly
        };

        void Awake() {
            instance = this;
        }

        /// <summary>
        /// Show the specified message, title, messageBoxType and callback!
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="title">Title.</param>
        /// <param name="messageBoxType">Message box type.</param>
        /// <param name="callback">Callback.</param>
        public void Show(string message, string title,
            MessageBox.Type messageBoxType,
            System.Action<MessageBox.MessageResult> callback) {

            _callback = callback;
            _title.text = title;
            _message.text = message;

            // Only OkOnly gets the single Ok button; every other type, which here means YesNo,
            // shows Yes and No.
            if (messageBoxType == MessageBox.Type.OkOnly) {
                no.gameObject.SetActive(false);
                yes.gameObject.SetActive(false);
                ok.gameObject.SetActive(true);
            } else {
                no.gameObject.SetActive(true);
                yes.gameObject.SetActive(true);
                ok.gameObject.SetActive(false);
            }

            PanelSetActive(true);
        }

        /// <summary>
        /// OnDisable clears the listeners on these buttons, so disabling and re-enabling adds one
        /// fresh set instead of stacking duplicates.
        /// </summary>
        void OnEnable() {
            no.onClick.AddListener(() => OnNoBtnClick());
            yes.onClick.AddListener(() => OnYesBtnClick());
            ok.onClick.AddListener(() => OnOkBtnClick());
        }

        void OnDisable() {
            no.onClick.RemoveAllListeners();
            yes.onClick.RemoveAllListeners();
            ok.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// The panel hides before the callback runs, so a Show called from inside the callback stays
        /// visible.
        /// </summary>
        void OnNoBtnClick() {
            PanelSetActive(false);

            if (_callback != null)
                _callback.Invoke(MessageBox.MessageResult.No);
        }

        void OnYesBtnClick() {
            PanelSetActive(false);

            if (_callback != null)
                _callback.Invoke(MessageBox.MessageResult.Yes);
        }

        void OnOkBtnClick() {
            PanelSetActive(false);

            if (_callback != null)
                _callback.Invoke(MessageBox.MessageResult.Ok);
        }

        void PanelSetActive(bool isActive) {
            // The child named Panel is looked up once and cached. If no direct child has that
            // name, the lookup yields null and the gameObject access throws.
            if (panel == null) {
                panel = transform.FindChild("Panel").gameObject;
            }

            panel.SetActive(isActive);
        }
    }
}
