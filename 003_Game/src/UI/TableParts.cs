/*
 * Small parts of the game's user interface that the battle table's components are made of: a
 * hook run before an animation, a button on a mesh, the dialog that shows a game's result, the
 * tip, waiting and card displays, and the language texts.
 */
using System;
using Game;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A hook that a component calls before it plays an animation.
    /// </summary>
    public class SimpleAnim : MonoBehaviour
    {
        public event Action onBeforeAnim;
        public void invokeBeforeAnim() => onBeforeAnim?.Invoke();
    }

    /// <summary>
    /// A button on a mesh of the table rather than on the screen's canvas.
    /// </summary>
    public class MeshButton : MonoBehaviour, IPointerClickHandler
    {
        public event Action onClick;
        public void OnPointerClick(PointerEventData eventData) => onClick?.Invoke();
    }

    public class GameResultDialog : MonoBehaviour
    {
        public event Action onQuitButtonClicked;
        public event Action onSaveReplayButtonClicked;
        [SerializeField]
        private Button _quitButton;
        [SerializeField]
        private Button _saveReplayButton;
        private void Awake()
        {
            _quitButton.onClick.AddListener(() => onQuitButtonClicked?.Invoke());
            _saveReplayButton.onClick.AddListener(() => onSaveReplayButtonClicked?.Invoke());
        }
    }

    public class TipBox : MonoBehaviour
    {
    }

    public class WaitingBlocker : MonoBehaviour
    {
    }

    public class CardDisplayer : MonoBehaviour
    {
    }

    /// <summary>
    /// Shows a card define with its skin, as a pop-up.
    /// </summary>
    public abstract class CardPopUp : MonoBehaviour
    {
        public System.Threading.Tasks.Task show(CardDefine card, CardSkinData skin, CardManager cardManager)
        {
            gameObject.SetActive(true);
            return setTokenCardDefine(card, skin, cardManager);
        }
        public void hide() => gameObject.SetActive(false);
        protected abstract System.Threading.Tasks.Task setTokenCardDefine(CardDefine card, CardSkinData skin, CardManager cardManager);
    }

    /// <summary>
    /// The texts of the language the game is shown in: the game's own texts, which are written in it.
    /// </summary>
    public class LangManager
    {
        /// <summary>
        /// The text with the arguments put in its places.
        /// </summary>
        public string _(string text, params object[] args) => string.Format(text, args);
    }
}

namespace Controllers
{
    public class GameLogCtrl : MonoBehaviour
    {
    }
}
