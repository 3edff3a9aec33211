using UnityEngine;

namespace Assets.Main.GlowChess.src.ui
{
	public class ChessGridCell : MonoBehaviour
	{

		public int _X;
		public int _Y;
		public bool _IsEmpty;

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}
	}

}
