/*
 * Builds a square-celled tile board from pooled TileView objects inside a UI GridLayoutGroup. It
 * forwards tile clicks as (x, y) signals, draws the streak across a winning line and plays result
 * sounds. SetGrid and ResetGrid only raise m_refreshCanvas; the next Update sizes the layout and
 * calls Animate, which either fires an Animator trigger or replays saved boards through
 * SetupHistoryGrid. LoadGrid first calls Clear, which snapshots the current tiles into _History
 * and returns them to the pool, then rebuilds the board and dispatches ON_GRID_LOADED.
 * PoolFastGameObject hands out tiles by index and grows in batches of 25.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using System.Linq;
using Nordedor.Framework.UnityComponents.Utils;
using Line2D;
using DG.Tweening;
using System;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.TimeManazment;
using Assets.Main.Common.src.GameModels.Enums;

namespace Assets.Main.TicTacToeGlow.src.game.view {
public partial class GridSpaceView : MonoBehaviour {

	/// <summary>
	/// Dispatched by OnGridClick with the clicked tile's column and row.
	/// </summary>
	public Signal<int, int> CLICK_ON_GRID = new Signal<int, int> ();
	/// <summary>
	/// Dispatched by RestartGridMoved with the current m_gridAnimationRepeat value.
	/// </summary>
	public Signal<int> RESTART_GRID_PANEL_MOVE = new Signal<int>();
	public Signal ON_GRID_LOADED = new Signal();

	public RectTransform _RefSize;
	public RectTransform _GridViewPort;
	/// <summary>
	/// _Width is the row stride for every m_Grid lookup: index = x + y * _Width, so (2, 1) on a
	/// 3-wide board is index 5.
	/// </summary>
	public int _Width = 3;
	public int _Height = 3;
	public float _PadingLeftRight = 20;
	/// <summary>
	/// Unlike the left/right padding, this is subtracted from the reference height only once.
	/// </summary>
	public float _PadingTopBottom = 300;
	public bool _isTop = false;
	public bool _IsAnimating = false;

    public List<GridState> _History = new List<GridState>();    //only for clear reset animation previous state

    /// <summary>
    /// LoadGrid rebuilds tiles only when these differ from the size or are zero. Because LoadGrid
    /// calls Clear first, and Clear zeroes both, the rebuild runs on every load.
    /// </summary>
    int m_LastWidth;
	int m_LastHeight;

	/// <summary>
	/// Computed once in Start and used as the anchored y position in every RefreshCanvas.
	/// </summary>
	float m_yShift;

	public PoolFastGameObject _Pool;

	UnityEngine.UI.GridLayoutGroup m_gridLayOutScript;
	RectTransform m_RecTransform;

    /// <summary>
    /// Raised by SetGrid, ResetGrid and OnEnable, and consumed once by the next Update.
    /// </summary>
    bool m_refreshCanvas = false;
    bool m_loaded = false;

    bool m_ShowedLine = false;

    int m_showedLineType = 0;
    float m_showedLineTime = 0;

    float m_animationLineTime = 1;

    /// <summary>
    /// Number of saved boards still to replay. SetAnimation sets it, and DecrementResetCount lowers
    /// it and mirrors it into the Animator "repeat" integer.
    /// </summary>
    int m_gridAnimationRepeat = 1;

    List<TileView> m_Grid;

    /// <summary>
    /// -1 means no result, 0 is set by SetStyleGrey, and a positive value is the line type from
    /// RenderLine. Clear stores history only when this is at least 0.
    /// </summary>
    int m_winner = -1;

	public Line2DRenderer Line2DRed;
	public GameObject LineStartRed;
	public GameObject LineGoaltRed;

	public Line2DRenderer Line2DBlue;
	public GameObject LineStartBlue;
	public GameObject LineGoalBlue;

	public StreakScript _Streak;

	public Animator _GridAnimator;
	public string _AnimationTrihgger = null;
	public Vector3 _LineWidthInterval = new Vector3 (70,90);

	public SoundEffect[] _GameSoundsSounds;

    public bool _Ready {
        get { return m_loaded; }
    }

    public List<TileView> _Grid {
        get { return m_Grid; }
    }

    /// <summary>
    /// Exact float comparison of the local x position with zero.
    /// </summary>
    public bool _IsInPlace{
        get { return this.m_RecTransform.localPosition.x == 0; }
    }

    bool m_disableLoad = false;

    /// <summary>
    /// Tiles whose type is restored on every rebuild; during the reset clear they keep the normal
    /// style instead of being wiped.
    /// </summary>
    List<Tile> m_persistentTiles = new List<Tile>();

    private void Awake ()
    {        
        // Taking one instance and returning it makes the pool create its first batch of 25 before
        // any grid is loaded.
        TileView t = this._Pool.GetInstance();
        this._Pool.SetToPool(t);
	}

    // Use this for initialization
    void Start ()
    {
		this.TryToInit ();


		// This only schedules the layout; cellSize below is still the GridLayoutGroup's current
		// value, because RefreshCanvas first runs in Update.
		this.SetGrid (this._Width, this._Height);
		Log.Debug(Screen.width + "x"+ Screen.height);

		float refHeight;
		refHeight = this._GridViewPort.sizeDelta.y;

		if (_isTop) {
			m_yShift = -refHeight;
			// Example: refHeight 1000, padding 300, cell 200, height 3 gives -1000; since 700 >
			// 600, it adds 100 for -900.
			if (refHeight - _PadingTopBottom > m_gridLayOutScript.cellSize.y * this._Height) {
				m_yShift += (refHeight - _PadingTopBottom) - m_gridLayOutScript.cellSize.y * this._Height;
			}
		} else {
			// m_yShift starts at 0 here, so with refHeight 1000 and padding 300 the result is
			// -700.
			m_yShift -= ( refHeight - _PadingTopBottom);
		}

		// Landscape screens ignore the computed shift and use a fixed -750.
		m_yShift = Screen.width <= Screen.height ? m_yShift : -750;
	}

  	public void SetStyleGrey(){
		for (int i = 0; i < m_Grid.Count; ++i) {
			TileView t = m_Grid [i];
			t.SetStyleGrey ();
		}

        // A 0 winner makes Clear keep the board in history and stops the reset clear from emptying
        // _History.
        m_winner = 0;
	}

	public void SetStyleNormal(){
		for (int i = 0; i < m_Grid.Count; ++i) {
			TileView t = m_Grid [i];
			t.SetStyleNormal ();
		}
	}

	public void SetStyleNormalOnGrid(int x, int y){
		TileView t = m_Grid [x + y * this._Width];
		t.SetStyleNormal ();
	}

	public void PlayWinSound()
	{
		// Sound slots: 0 and 1 are tile placements (type - 1 in SetType), 2 is win, 3 lose, 4 draw
		// and 5 the clear animation. Each length check skips a missing slot.
		if (this._GameSoundsSounds.Length >= 3) {
			this._GameSoundsSounds [2].Play ();
		}
	}

	public void PlayLoseSound()
	{
		if (this._GameSoundsSounds.Length >= 4) {
			this._GameSoundsSounds [3].Play ();
		}
	}

	public void PlayDrawSound()
	{
		if (this._GameSoundsSounds.Length >= 5) {
			this._GameSoundsSounds [4].Play ();
		}
	}

	public void PlayAnimateClearSound(){
		if (this._GameSoundsSounds.Length >= 6) {
			this._GameSoundsSounds [5].Play ();
		}
	}
		
	public TileView GetTileView(int x, int y)
	{
		return m_Grid [x + y * this._Width];
	}

    /// <summary>
    /// The tile count changes only when LoadGrid runs later.
    /// </summary>
    public void SetGrid(int w, int h, List<Tile> persistentTiles = null)
	{
		this._Width = w;
		this._Height = h;
		m_refreshCanvas = true;

        this.m_loaded = false;
        m_disableLoad = false;

        this.PersistenFileds(persistentTiles);

	}

    public void ResetGrid(List<Tile> persistentTiles = null){
		m_refreshCanvas = true;
		this.m_loaded = false;
		m_disableLoad = false;
		this.PersistenFileds(persistentTiles);
	}

    public void ClearGrid(bool animate = false)
    {
        this._Grid.ForEach(x => x.SetType(Tile.TYPE_NONE, animate));
    }

    /// <summary>
    /// A null list empties the stored tiles, but a non-null list is appended without clearing.
    /// Repeated calls therefore accumulate, and LoadGrid uses the first match per cell.
    /// </summary>
    void PersistenFileds(List<Tile> persistentTiles){
        if (persistentTiles == null)
            m_persistentTiles.Clear();
        else
            m_persistentTiles.AddRange(persistentTiles);
    }

    public void LoadGrid(){
		Log.Debug("Load grid");
        if (m_disableLoad)
            return;

        this.Clear(true);

		if (this._Width != this.m_LastWidth || this._Height != this.m_LastHeight || this.m_LastHeight == 0 || this.m_LastWidth == 0) {
			RefreshCanvas ();

			int size = this._Width * this._Height;

			for (int i = 0; i < size; ++i) {
				
				TileView tile = _Pool.GetInstance ();

                // Parenting under this object lets the GridLayoutGroup position the tile.
                tile.transform.SetParent(this.gameObject.transform);
			
                tile.transform.localScale = Vector3.one;
                tile.transform.localEulerAngles = Vector3.zero;

				tile.CLICK.AddListener (OnGridClick);

                // Row-major coordinates: with width 3, i = 7 gives x = 1 and y = 2.
                tile._X = i % this._Width;
                tile._Y = i / this._Width;

				tile.SetSize (m_gridLayOutScript.cellSize.x);
				m_Grid.Add (tile);

                if(m_persistentTiles.Any(x=> x._X==tile._X && x._Y == tile._Y)){
                    Tile t = m_persistentTiles.First(x => x._X == tile._X && x._Y == tile._Y);
                    tile.SetType(t._Type, false);
                }
			}
		}

		this.m_LastWidth = this._Width;
		this.m_LastHeight = this._Height;

		this.m_loaded = true;


        this.ON_GRID_LOADED.Dispatch();
	}

    /// <summary>
    /// Replays the saved board at index m_gridAnimationRepeat - 1, so _History must hold at least
    /// that many entries. It disables clicks, keeps winning tiles normal, greys the rest and
    /// redraws a non-draw win line.
    /// </summary>
    public void SetupHistoryGrid()
    {
        this.m_loaded = false;

		if (this.m_gridAnimationRepeat >= 1) {
			var lastHistory = this._History [m_gridAnimationRepeat - 1];
			foreach (var item in lastHistory._GridState) {
				TileView tileView = m_Grid [item._X + item._Y * this._Width];
				tileView.SetType (item._Type, false);
				tileView.CLICK.RemoveListener (OnGridClick);

				if (item._IsWining) {
					tileView.SetStyleNormal ();
				} else {
					tileView.SetStyleGrey ();
				}
			}

			this.ClearLines (false);

			if (lastHistory._WinLineStart != lastHistory._WinLineEnd && lastHistory._Winner > 0) {
				this.RenderLine (lastHistory._WinLineStart, lastHistory._WinLineEnd, lastHistory._Winner, false);
			}
        }

        //OnFinish time
		if (this.m_gridAnimationRepeat <= 1) {

			this.m_Grid.ForEach (x => {
				if(m_persistentTiles.Any(y=>y._X == x._X && y._Y == x._Y)){
					x.SetStyleNormal();
				}else{
					x.CLICK.RemoveListener(OnGridClick);
					TimeoutSingleton.Add(1.5f, ()=>{x.SetType(Tile.TYPE_NONE, true);} );
				}
			});

			TimeoutSingleton.Add (1.2f, this.PlayAnimateClearSound);

			TimeoutSingleton.Add (1.5f, () => {
				// The streak hides with animation only when the finished game had a winner.
				this.ClearLines (this.m_winner == 0 ? false : true);

				// After a draw (winner 0) history is kept, so a later restart can still replay
				// those boards.
				if (this.m_winner != 0)
					this._History.Clear ();
				this.m_winner = -1;
				Debug.Log("Anim Finished");
				this._IsAnimating = false;
			});

			TimeoutSingleton.Add (2.0f, this.LoadGrid); 
		}

		// Runs after the replay, so a call made with repeat 0 leaves the Animator at -1.
		this.DecrementResetCount ();
    }

	public void GameFinished()
	{
		this._History.Clear ();
	}


	public void RestartGridMoved()
	{
		Log.Debug ("Grid retart moved " + m_gridAnimationRepeat);
		this.RESTART_GRID_PANEL_MOVE.Dispatch (m_gridAnimationRepeat);
	}

	public void DecrementResetCount()
	{
		this.m_gridAnimationRepeat--;
		this._GridAnimator.SetInteger ("repeat", m_gridAnimationRepeat);
	}

	public void ShowLine(int xStart, int yStart, int xGoal, int yGoal, int type, bool animate = true, float time = 1)
	{
		TileView ts = m_Grid [xStart + yStart * this._Width];
		TileView tg = m_Grid [xGoal + yGoal* this._Width];
		// Both ends are shifted by the goal tile's circle sprite offset, which centres the line on
		// the glyphs.
		var glyph = tg._SpriteCircle.gameObject.transform.localPosition;

		Vector3 startPosition = ts.gameObject.transform.localPosition + glyph;
		Vector3 endPosition = tg.gameObject.transform.localPosition + glyph;



		// Converts from grid-layout space to the streak's local space through world space.
		startPosition = this._Streak.transform.InverseTransformPoint( m_gridLayOutScript.transform.TransformPoint(startPosition));
		endPosition = this._Streak.transform.InverseTransformPoint( m_gridLayOutScript.transform.TransformPoint(endPosition));

		this.RenderLine (startPosition, endPosition, type, animate, time:time);
	}

	void RenderLine(Vector3 startPosition, Vector3 endPosition,int type, bool animate, float yScale = 1.0f, float time = 1)
	{
		// The line graphic takes the size of one cell.
		this._Streak._LineRender.GetComponent<RectTransform> ().sizeDelta = m_gridLayOutScript.cellSize;

		this._Streak.SetLine (startPosition, endPosition);
		this._Streak.Show (type, animate, this._GridViewPort.localEulerAngles);
        m_winner = type;
	}

	/// <summary>
	/// Example: a 1080x1920 reference with padding 20 and 300 on a 3x3 board gives min(346.7, 540)
	/// = 346.7 per cell. The board is then 1040 wide at x = 20.
	/// </summary>
	void RefreshCanvas(){
        float w, h;
        w = this._RefSize.sizeDelta.x;
        h = this._RefSize.sizeDelta.y;



        float refW = (float)w - this._PadingLeftRight - this._PadingLeftRight;
        float refH = (float)h - this._PadingTopBottom;

        float subSizeW = refW / this._Width;
        float subSizeH = refH / this._Height;

        m_gridLayOutScript.cellSize = new Vector2((float)Math.Min(subSizeW, subSizeH), (float)Math.Min(subSizeW, subSizeH));
        this.m_RecTransform.sizeDelta = new Vector2(m_gridLayOutScript.cellSize.x * this._Width, m_gridLayOutScript.cellSize.y * this._Height);

        this.m_RecTransform.anchoredPosition = new Vector2((w - this.m_RecTransform.sizeDelta.x) / 2, m_yShift);

		// DOTween rotates the viewport back to zero over 0.3 s.
		this._GridViewPort.transform.DORotate (new Vector3 (0,0,0), 0.3f);
	}

	void Animate(){
		// An empty trigger falls to the default case of SetAnimation and becomes "drop" with
		// repeat 1.
		if (string.IsNullOrEmpty (_AnimationTrihgger)) {
			this.SetAnimation (GridAnimationType.StartFromRight);
		}

		// With nothing to replay, "reset" skips the Animator and starts the clear immediately.
		if (_AnimationTrihgger == "reset" && this.m_gridAnimationRepeat == 0) {
			this.SetupHistoryGrid ();
		} else {
			_GridAnimator.SetTrigger (_AnimationTrihgger);
		}
		Debug.Log ("Anim Started");
		_IsAnimating = true;
	}

	public void SetAnimation(GridAnimationType anim, int repeat = 1)
	{
		switch (anim) {
		case GridAnimationType.RefreshToLeft:
			this._AnimationTrihgger = "away";
			break;
		case GridAnimationType.RestartToRight:
			this._AnimationTrihgger = "reset";
			break;
		default:
			this._AnimationTrihgger = "drop";
			break;
		}

		this.m_gridAnimationRepeat = repeat;
	}

	/// <summary>
	/// This writes to InGameCore.Instace._GridSpaceView rather than to this instance. A draw resets
	/// with 0 replays, a loss replays gamesPlayed boards (0 if below 1), and any other result
	/// leaves the animation unchanged.
	/// </summary>
	public void SetResultBasedAnimation(GameResult previousGameResult,int gamesPlayed)
	{
		if (previousGameResult == GameResult.Draw) {
			InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.RestartToRight, 0);
		}


		if (previousGameResult == GameResult.Lose) {
			if (gamesPlayed >= 1) {
				InGameCore.Instace._GridSpaceView.SetAnimation (GridAnimationType.RestartToRight, gamesPlayed);
			} else {
				InGameCore.Instace._GridSpaceView.SetAnimation (GridAnimationType.RestartToRight, 0);
			}
		}

		if (previousGameResult == GameResult.Neverending){
			InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.RefreshToLeft, 1);
		}
	}

	void OnGridClick(TileView tile)
    {
		this.CLICK_ON_GRID.Dispatch (tile._X, tile._Y);
	}

    //Update for animations
    void Update()
    {
		if (this.m_refreshCanvas) {
			this.RefreshCanvas ();
			this.Animate ();
			this.m_refreshCanvas = false;
		}

        if(m_ShowedLine)
        {
			// The step grows with the accumulated time, so the lerp speeds up. With
			// m_animationLineTime 1 the first step is 0.02, and the end point stops once it is
			// within 0.1 of the goal.
			m_showedLineTime +=  0.02f/ m_animationLineTime + m_showedLineTime/ (15 * m_animationLineTime);
            if (this.m_showedLineType == Tile.TYPE_CROSS)
            {
				this.Line2DRed.points [1].pos = Vector2.Lerp(this.Line2DRed.points[0].pos, this.m_shodedLineGoalPosition, m_showedLineTime);

				if (Vector2.Distance (this.Line2DRed.points [1].pos, this.m_shodedLineGoalPosition) < 0.1f) {
					this.m_ShowedLine = false;
				}
            }
			if(this.m_showedLineType == Tile.TYPE_CIRCLE)
			{
				this.Line2DBlue.points [1].pos = Vector2.Lerp(this.Line2DBlue.points[0].pos, this.m_shodedLineGoalPosition, m_showedLineTime);

				if (Vector2.Distance (this.Line2DBlue.points [1].pos, this.m_shodedLineGoalPosition) < 0.1f) {
					this.m_ShowedLine = false;
				} 
			}
        }
	}

    public void SetType(int x, int y, int type, bool animatate)
    {
		TileView tile = m_Grid [x + y * this._Width];
		tile.SetType (type, animatate);

		// The placement sound index is type - 1 and has no length check; empty cells and instant
		// placements play nothing.
		if (type != Tile.TYPE_NONE && animatate) {
			this._GameSoundsSounds [type - 1].Play ();
		}
	}

    /// <summary>
    /// Each tile is recorded (winning means not grey) and then pooled. A GridState is added only
    /// when tiles existed, saveHistory is set and m_winner is at least 0.
    /// </summary>
    public void Clear(bool saveHistory = true)
    {
		var states = new List<TileState> ();
		for (int i = 0; i < this.m_Grid.Count; i++) {
			states.Add (new TileState () {
				_X = m_Grid [i]._X,
				_Y = m_Grid [i]._Y,
				_Type = m_Grid [i]._Type,
				_IsWining = !m_Grid[i].IsGrey()
			});

			this._Pool.SetToPool (m_Grid [i]);
		}


		if (states.Any ()) {
			
			if (saveHistory) {
				GridState gridState = new GridState ();


				gridState._Winner = this.m_winner;
				gridState._GridState = states;
				gridState._WinLineStart = this._Streak._Start;
				gridState._WinLineEnd = this._Streak._End;

				if (m_winner >= 0) {
					this._History.Add (gridState);
                }
            }
        }

        this.m_Grid.Clear();
        // Zeroing the last size forces the next LoadGrid to rebuild.
        this.m_LastWidth = 0;
        this.m_LastHeight = 0;


		this.ClearLines ();
        m_winner = -1;
		m_disableLoad = false;

    }

	public void ClearLines(bool animate = false) {
		this._Streak.Hide (animate: animate);
	}

	/// <summary>
	/// OnEnable runs before Start, so initialisation happens here first. A grid disabled
	/// mid-animation re-lays out and restarts on the next Update.
	/// </summary>
	void OnEnable(){
		this.TryToInit ();

		if (this._IsAnimating)
			this.m_refreshCanvas = true;
	}

	public void AnimationFinished(){
		Debug.Log ("Anim Finished");
		this._IsAnimating = false;
	}

	public void SetupGrid()
	{
		this.RefreshCanvas ();
		this.SetGrid (this._Width, this._Height);
	}

	private void TryToInit()
	{

		// The nullable m_Inicialized acts only as a once-flag, so later calls keep the existing
		// list and components.
		if (!m_Inicialized.HasValue) {
			this.m_Inicialized = new Color ();
			m_Grid = new List<TileView> ();

			m_gridLayOutScript = GetComponent<GridLayoutGroup> ();
			this.m_RecTransform = GetComponent<RectTransform> ();
		}
	}
}

/// <summary>
/// A stack by index: slots below m_pointer are handed out, and the slots at or above it are free.
/// GetInstance adds 25 new tiles whenever the pointer reaches the size.
/// </summary>
public class PoolFastGameObject: MonoBehaviour{
	int m_pointer = 0;
	int _Size = 0;
	int _SizeAdd = 25;

	List<TileView> m_pool;

	public GameObject _TemplateObject;

	void Awake()
	{
		// Deactivating the pool's object keeps every parked child tile inactive.
		this.gameObject.SetActive (false);
	}

	public TileView GetInstance()
	{
		if (_Size == m_pointer) {
			for (int i = 0; i < _SizeAdd; ++i) {
				if (m_pool == null)
					m_pool = new List<TileView> ();

				var tile = Instantiate (_TemplateObject).GetComponent<TileView>();

				m_pool.Add (tile);
				tile.transform.SetParent (this.transform);
				tile.transform.localPosition = new Vector3 (0, 0, -20);
				tile.transform.localScale = Vector3.one;
			}

			_Size += _SizeAdd;
		}


		TileView tile2 = m_pool [m_pointer];
		m_pointer++;

		tile2.InPool = false;

		return tile2;
	}

	public void SetToPool(TileView obj)
	{
		// The InPool flag stops a double return from lowering the pointer twice. The returned tile
		// is stored at the freed slot, whatever tile was there before.
		if (obj.InPool == false) {
			obj.InPool = true;
            obj.transform.SetParent(this.gameObject.transform);
			obj.Clean ();

			m_pointer--;
            m_pool[m_pointer] = obj;
		}
	}
}


/// <summary>
/// Snapshot of one cell that Clear saves for replay.
/// </summary>
public class TileState{
	public int _X;
	public int _Y;
	public int _Type;
	public bool _IsWining;
}

public partial class GridState{
	public int _Winner;
	public List<TileState> _GridState;
}

}
