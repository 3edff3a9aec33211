// Stand-in for the Line2D asset (2D line renderer): the renderer's point list and width, the points' position, and
// the animator's width range. Compiled into the game's assembly, beside the asset's own partial pieces in src/.
using System.Collections.Generic;
using UnityEngine;

namespace Line2D
{
    public partial class Line2DPoint
    {
        public Vector3 pos;
    }

    public class Line2DRenderer : MonoBehaviour
    {
        public List<Line2DPoint> points = new List<Line2DPoint> {new Line2DPoint(), new Line2DPoint()};
        public float widthMultiplier = 1f;
    }
}

namespace Assets.Line2D.Core
{
    public partial class Line2DRendererAnimator
    {
        public Vector2 _Width;
    }
}
