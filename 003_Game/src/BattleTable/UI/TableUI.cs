/*
 * Central access point for the board's overlay UI. Its serialized references to dialogs, panels,
 * log, pop-ups and blockers are exposed read-only. The quit, surrender, game-result quit and
 * save-replay buttons are turned into plain C# events, so subscribers need only this instance and
 * not the buttons. Quit and surrender share one slot, and showSurrenderButton makes exactly one of
 * the two visible.
 */
using System;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable.UI
{
	public class TableUI : MonoBehaviour
	{
		public event Action onQuit;
		public event Action onSurrender;
		public event Action onGameResultQuitClick;
		public event Action onSaveReplayClick;

		[SerializeField]
		private GameObject _cardDisplayerObj;
		[SerializeField]
		private CardDisplayer _cardDisplayer;
		[SerializeField]
		private Button _quitButton;
		[SerializeField]
		private Button _surrenderButton;
		[SerializeField]
		private GameObject _opponentWaitingObj;
		[SerializeField]
		private PilePanel _pilePanel;
		[SerializeField]
		private StartDialog _startDialog;
		[SerializeField]
		private TurnTipImage _turnTipImage;
		[SerializeField]
		private GameResultDialog _gameResultDialog;
		[SerializeField]
		private TipBox _tipBox;
		[SerializeField]
		private Text _errorText;
		[SerializeField]
		private Controllers.GameLogCtrl _logCtrl;
		[SerializeField]
		private CardPopUpTable _cardPopUp;
		[SerializeField]
		private WaitingBlocker _waitingBlocker;

		public GameObject CardDisplayerObj
		{
			get
			{
				return _cardDisplayerObj;
			}
		}
		public CardDisplayer CardDisplayer
		{
			get
			{
				return _cardDisplayer;
			}
		}
		public GameObject OpponentWaitingObj { get { return _opponentWaitingObj; } }
		public PilePanel PilePanel { get { return _pilePanel; } }
		public StartDialog StartDialog { get { return _startDialog; } }
		public TurnTipImage TurnTipImage { get { return _turnTipImage; } }
		public GameResultDialog GameResultDialog { get { return _gameResultDialog; } }
		public TipBox TipBox { get { return _tipBox; } }
		public Text ErrorTipText { get { return _errorText; } }
		public CardPopUpTable CardPopUp { get { return _cardPopUp; } }
		public Controllers.GameLogCtrl LogCtrl { get { return _logCtrl; } }
		public WaitingBlocker WaitingBlocker { get { return _waitingBlocker; } }

		/// <summary>
		/// Runs when the object is first activated. The lambdas read the events at click time, so
		/// subscribers added after Awake are still called.
		/// </summary>
		private void Awake()
		{
			_quitButton.onClick.AddListener(onQuitClickedCallback);
			_surrenderButton.onClick.AddListener(onSurrenderClickedCallback);
			_gameResultDialog.onQuitButtonClicked += () =>
			{
				onGameResultQuitClick?.Invoke();
			};
			_gameResultDialog.onSaveReplayButtonClicked += () =>
			{
				onSaveReplayClick?.Invoke();
			};
		}
		private void onQuitClickedCallback()
		{
			onQuit?.Invoke();
		}
		private void onSurrenderClickedCallback()
		{
			onSurrender?.Invoke();
		}
		/// <summary>
		/// With true, surrender is visible and quit hidden; with false, the reverse.
		/// </summary>
		public void showSurrenderButton(bool show)
		{
			_quitButton.gameObject.SetActive(!show);
			_surrenderButton.gameObject.SetActive(show);
		}
	}
}
