/*
 * Keeps reusable chess piece objects in per-type queues, one set for 2D display and one for 3D, so
 * pieces are recycled instead of created and destroyed. Callers reach the component through the
 * lazily found static _Instance, take pieces with GetChessPiece and hand them back with
 * ReleaseChessPiece. Pools grow on demand: a missing or empty queue is topped up with five freshly
 * instantiated, deactivated pieces. Every lookup goes through the ScreenMode selectors, so a
 * released piece goes to the pool of its own mode.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.GlowChess.src.ui;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.GlowChess.src {
    public class ChessPiecePoolScript : MonoBehaviour {

        private static ChessPiecePoolScript _instance;

        public ScreenMode _ScreenMode;

        public GameObject _ChessPiecePrefab3D;
        public GameObject _ChessPiecePrefab2D;

        public GameObject[] _3DPrefabs;
        public GameObject[] _2DPrefabs;

        public Dictionary<ChessPieceType, Queue<ChessPiece>> _3DPool = new Dictionary<ChessPieceType, Queue<ChessPiece>>();
        public Dictionary<ChessPieceType, Queue<ChessPiece>> _2DPool = new Dictionary<ChessPieceType, Queue<ChessPiece>>();

        public static ChessPiecePoolScript _Instance
        {
            get
            {
                // Searches the scene once and caches the result; a null cache triggers a new
                // search.
                return _instance ?? (_instance = FindObjectOfType<ChessPiecePoolScript>());
            }
        }

        private GameObject Prefab(ScreenMode mode)
        {
            // Any mode other than Mode2D selects the 3D variant, here and in the two selectors
            // below.
            return mode == ScreenMode.TwoD ? _ChessPiecePrefab2D : _ChessPiecePrefab3D;
        }

        private GameObject[] Prefabs(ScreenMode mode)
        {
            return mode == ScreenMode.TwoD ? _2DPrefabs : _3DPrefabs;
        }

        private Dictionary<ChessPieceType, Queue<ChessPiece>> Pool(ScreenMode mode)
        {
            return mode == ScreenMode.TwoD ? _2DPool : _3DPool;
        }

        public void Awake()
        {
            // Starts both pools empty on load, discarding any dictionaries set before Awake.
            _Instance._3DPool = new Dictionary<ChessPieceType, Queue<ChessPiece>>();
            _Instance._2DPool = new Dictionary<ChessPieceType, Queue<ChessPiece>>();
        }

        public void CreatePool(ChessPieceType type, int size, float scale = 1f)
        {
            CreatePool(type, size, _ScreenMode, scale);
        }

        public void CreatePool(ChessPieceType type, int size, ScreenMode mode, float scale = 1f)
        {
            // A new type gets its queue added first; both branches then instantiate size pieces
            // the same way, so a size of 0 only registers an empty queue.
            if (!Pool(mode).ContainsKey(type))
            {
                Pool(mode).Add(type, new Queue<ChessPiece>());
                for (int i = 0; i < size; ++i)
                {
                    var go = (GameObject)Instantiate(Prefab(mode));
                    go.gameObject.Deactivate();
                    var cp = go.GetComponent<ChessPiece>();
                    // The enum value indexes the mode's prefab array, so that array has to be
                    // ordered like ChessPieceType.
                    cp.SetPiece(type, Prefabs(mode)[(int)type]);
                    cp.transform.localScale = new Vector3(scale, scale, scale);
                    Pool(mode)[type].Enqueue(cp);
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    var go = (GameObject)Instantiate(Prefab(mode));
                    go.gameObject.Deactivate();
                    var cp = go.GetComponent<ChessPiece>();
                    cp.SetPiece(type, Prefabs(mode)[(int)type]);
                    cp.transform.localScale = new Vector3(scale, scale, scale);
                    Pool(mode)[type].Enqueue(cp);
                }
            }
        }

        public ChessPiece GetChessPiece(ChessPieceType type)
        {
            return GetChessPiece(type, _ScreenMode);
        }

        public ChessPiece GetChessPiece(ChessPieceType type, ScreenMode mode)
        {
            // A missing or empty queue gets five new pieces, so the dequeue below always finds
            // one; the returned piece is still deactivated and without a parent, as it was pooled.
            if (!Pool(mode).ContainsKey(type) || (!Pool(mode)[type].Any()))
            {
                CreatePool(type, 5, mode);
            }

            var cp = Pool(mode)[type].Dequeue();
            return cp;
        }

        public void ReleaseChessPiece(ChessPiece piece)
        {
            // Deactivates, resets and detaches the piece before queuing it, so a reused piece
            // starts fresh.
            piece.gameObject.Deactivate();
            piece.ResetPiece();
            piece.transform.SetParent(null);
            var pool = Pool(piece._ScreenMode);
            if (!pool.ContainsKey(piece._Type))
            {
                CreatePool(piece._Type, 5, piece._ScreenMode);
            }

            // Skipping a piece that is already queued stops a double release from handing the same
            // piece out twice; the check is a linear scan of the queue.
            if (!pool[piece._Type].Contains(piece))
            {
                pool[piece._Type].Enqueue(piece);
            }
        }

        private void OnDestroy()
        {
            // Replaces both dictionaries with empty ones, dropping the references to queued
            // pieces.
            if (_instance != null)
            {
                Destroy(_instance);
                _instance._3DPool = new Dictionary<ChessPieceType, Queue<ChessPiece>>();
                _instance._2DPool = new Dictionary<ChessPieceType, Queue<ChessPiece>>();
            }
            _instance = null;
        }
    }
}
