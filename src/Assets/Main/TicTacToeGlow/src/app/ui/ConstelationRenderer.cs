/*
 * Draws a line between star transforms on a LineRenderer, either instantly point by point or by
 * growing each segment frame by frame. SetStart resets the line and must come first, because
 * AddPoint and AnimateLine build on the current segment it creates. Segments requested while one
 * is growing wait in a queue. Update grows the current segment, starts the next one from a
 * temporary copy of its start transform, and fires the completion callback 0.8 s after the last.
 * An optional particle trail, looked up by tag if not assigned, follows the tip in world space,
 * and the width pulses every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using Assets.External_Assets.Utils;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public partial class ConstelationRenderer : MonoBehaviour
    {
        /// <summary>
        /// A segment to draw; _To stays null until a point is added after SetStart.
        /// </summary>
        public class Line
        {
            public Transform _From;
            public Transform _To;
        }

        public LineRenderer _LineRenderer;

        public Line _AnimtingLine;

        /// <summary>
        /// Segments requested while another is still growing; Update starts them in order.
        /// </summary>
        public Queue<Line> _AnimationQuee = new Queue<Line>();

        /// <summary>
        /// Local positions of added and animated end points, reset by SetStart.
        /// </summary>
        public List<Vector3> _Points = new List<Vector3>();

        public float _AnimationSpeed = 2000;

        /// <summary>
        /// Next line-renderer slot to write, for either an added point or the growing tip. SetStart
        /// sets it to 1, and AddPoint, each dequeued segment and the end of an animation advance
        /// it.
        /// </summary>
        private int m_pointCount = 1;
        private float m_counter;
        private float m_distance;
        private bool m_animate;

        private float m_CurrentT;

        public ParticlesLinesEffectScript _LineParticles;
        private bool m_particelsActive;

        private float m_AnimationSpeedAdjusted;

        /// <summary>
        /// Copy of a queued segment's start, made in Update and destroyed before the next copy is
        /// made or when the animation ends.
        /// </summary>
        private Transform m_clonedFrom;

        private void DestroyClonedFrom()
        {
            if (m_clonedFrom != null)
            {
                Destroy(m_clonedFrom.gameObject);
                m_clonedFrom = null;
            }
        }

        void OnEnable()
        {
            if (_LineParticles == null)
            {
                // Looked up by tag when not assigned, so the tagged object must exist and carry
                // the particle script.
                _LineParticles = GameObject.FindGameObjectWithTag("LineParticles").GetComponent<ParticlesLinesEffectScript>();
            }
        }

        public void ParticlesActive(bool active)
        {
            m_particelsActive = active;
            if (_LineParticles != null)
            {
                if (m_particelsActive)
                {
                    _LineParticles.Activate();
                }
                else
                {
                    _LineParticles.Deactivate();
                }
            }
        }

        public void SetParticlesPorsition(Vector3 position)
        {
            if (_LineParticles == null)
            {
                _LineParticles = GameObject.FindGameObjectWithTag("LineParticles").GetComponent<ParticlesLinesEffectScript>();
            }
            _LineParticles.SetPosition(new Vector3(position.x, position.y, _LineParticles.transform.position.z));

        }

        void OnDisable()
        {
            if (_LineParticles != null && m_particelsActive)
            {
                _LineParticles.Deactivate();
            }
        }


        public void SetStart(Transform start)
        {
            // Width is 10 times the canvas y scale, for example 5 at a scale of 0.5.
            _LineRenderer.startWidth = 10 * ScreenSizeHelper.GetCanvasScale().y;
            _LineRenderer.endWidth = 10 * ScreenSizeHelper.GetCanvasScale().y;
            _LineRenderer.positionCount = 1;


            _Points = new List<Vector3>();
            m_pointCount = 1;
            _LineRenderer.SetPosition(0, start.localPosition);
            _Points.Add(start.localPosition);

            if (m_particelsActive)
            {
                _LineParticles.SetStart(new Vector3(start.position.x, start.position.y, _LineParticles.transform.position.z));
            }

            // _To stays null so that the first AddPoint keeps start as _From.
            _AnimtingLine = new Line()
            {
                _From = start,
                _To = null,
            };
        }

        public ConstelationRenderer AddPoint(Transform point)
        {
            // Grows the renderer by one slot only when it does not already have room for the new
            // point.
            if (_LineRenderer.positionCount != m_pointCount + 1)
            {
                _LineRenderer.positionCount = m_pointCount + 1;
            }

            _LineRenderer.SetPosition(m_pointCount, point.localPosition);
            _Points.Add(point.localPosition);
            m_pointCount++;

            // After the first point the segment slides along, so the previous end becomes the new
            // start.
            if (_AnimtingLine._To != null)
            {
                _AnimtingLine._From = _AnimtingLine._To;
            }

            _AnimtingLine._To = point;

            if (m_particelsActive)
            {
                _LineParticles.SetStart(new Vector3(_AnimtingLine._From.position.x, _AnimtingLine._From.position.y, _LineParticles.transform.position.z));
            }
            return this;
        }

        public ConstelationRenderer AnimateLine(Transform to)
        {
            // With no points added yet the segment starts at the SetStart transform; otherwise it
            // continues from the last end point.
            var line = new Line()
            {
                _From = m_pointCount == 1 ? _AnimtingLine._From : _AnimtingLine._To,
                _To = to
            };

            if (m_animate)
            {
                _AnimationQuee.Enqueue(line);
            }
            else
            {
                // When nothing is growing, the segment becomes current, its length and speed are
                // computed, and Update begins growing it on the next frame.
                _AnimtingLine = line;
                SetDistance();

                _Points.Add(line._To.localPosition);

                if (m_particelsActive)
                {
                    _LineParticles.SetStart(new Vector3(_AnimtingLine._From.position.x, _AnimtingLine._From.position.y, _LineParticles.transform.position.z));
                }
                m_animate = true;
            }
            // Every AnimateLine clears the callback, so OnCompleteAnimation must be chained after
            // the last AnimateLine to take effect.
            _onCompleteAnimation = null;
            return this;
        }

        System.Action _onCompleteAnimation;
        public ConstelationRenderer OnCompleteAnimation(System.Action callback)
        {
            _onCompleteAnimation = callback;
            return this;
        }

        void SetDistance()
        {
            m_distance = Vector3.Distance(_AnimtingLine._From.localPosition, _AnimtingLine._To.localPosition);
            AdjustSpeed(m_distance);
        }


        /// <summary>
        /// The result is _AnimationSpeed divided by the canvas y scale. For example, 2000 at scale
        /// 0.5 gives 4000, which makes each step in Update smaller.
        /// </summary>
        void AdjustSpeed(float distance)
        {
            if (distance < 10)
            {
                m_AnimationSpeedAdjusted = _AnimationSpeed + 5;

            }
            else if (distance >= 30)
            {
                m_AnimationSpeedAdjusted = _AnimationSpeed - 3;
            }

            m_AnimationSpeedAdjusted = _AnimationSpeed;
            m_AnimationSpeedAdjusted /= ScreenSizeHelper.GetCanvasScale().y;
        }


        public void AnimateWidth()
        {
            // The phase wraps at 1, and sin(t·π) rises from 0 to 1 at t = 0.5 and falls back, so
            // the width pulses from 10 to 16 canvas units once per second.
            m_CurrentT += Time.deltaTime;
            m_CurrentT %= 1;

            var w = Mathf.Lerp(10 * ScreenSizeHelper.GetCanvasScale().y, 16 * ScreenSizeHelper.GetCanvasScale().y, (Mathf.Sin(m_CurrentT * 3.1415f)));
            _LineRenderer.startWidth = w;
            _LineRenderer.endWidth = w;
        }

        void Update()
        {
            AnimateWidth();
            if (m_animate)
            {
                try
                {
                    if (m_counter <= 1)
                    {
                        // Each frame adds 0.1 divided by the adjusted speed; at 2000 and scale 1
                        // that is 0.00005 per frame.
                        m_counter += (0.1f / m_AnimationSpeedAdjusted);

                        var tlucky = Mathf.Lerp(0, m_distance, m_counter);

                        var currentPos = GetPointPoinAlogLine(tlucky, _AnimtingLine._From.localPosition, _AnimtingLine._To.localPosition);

                        // On the first frame of a segment, the slot behind the tip is pinned to
                        // the segment start and one slot is added for the tip.
                        if (_LineRenderer.positionCount != m_pointCount + 1)
                        {
                            _LineRenderer.SetPosition(m_pointCount - 1, _AnimtingLine._From.localPosition);
                            _LineRenderer.positionCount = m_pointCount + 1;
                            _LineRenderer.SetPosition(m_pointCount, currentPos);
                        }
                        else
                        {
                            _LineRenderer.SetPosition(m_pointCount, currentPos);
                            if (_LineParticles != null && m_particelsActive)
                            {
                                var pos = GetPointPoinAlogLine(
                                    Mathf.Lerp(0, Vector3.Distance(_AnimtingLine._From.position, _AnimtingLine._To.position), m_counter),
                                    _AnimtingLine._From.position,
                                    _AnimtingLine._To.position);

                                _LineParticles.Move(new Vector3(pos.x, pos.y, _LineParticles.transform.position.z));
                            }
                        }
                    }
                    else
                    {

                        if (_AnimationQuee.Count != 0)
                        {
                            // For the next queued segment, a copy of its start transform is placed
                            // where the previous segment ended, so the new segment grows on from
                            // there.
                            _AnimtingLine = _AnimationQuee.Dequeue();

                            DestroyClonedFrom();
                            var from = GameObject.Instantiate(_AnimtingLine._From, _AnimtingLine._From.parent);
                            m_clonedFrom = from;
                            from.localPosition = m_pointCount == 1 ? _LineRenderer.GetPosition(0) : _LineRenderer.GetPosition(m_pointCount);

                            _AnimtingLine._From = from;

                            m_pointCount++;
                            SetDistance();
                            m_counter = 0;
                        }
                        else
                        {


                            Log.Debug("Form " + _AnimtingLine._From.position + " to " + _AnimtingLine._To.position);
                            DestroyClonedFrom();


                            m_animate = false;
                            m_counter = 0;
                            m_pointCount++;
                            if (m_particelsActive)
                            {
                                _LineParticles.FinishMove();
                            }

                            if (_onCompleteAnimation != null)
                            {
                                // The callback runs 0.8 s later through the timeout scheduler, not
                                // at once.
                                TimeoutSingleton.Add(0.8f, _onCompleteAnimation);

                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // A failure is reported through analytics and stops the animation, so it is
                    // not retried every frame.
                    AnalyticsHelper.LogException(e.StackTrace, false);
                    m_animate = false;

                }
            }
        }

        /// <summary>
        /// Walks x units from from toward to. For from (0,0,0), to (0,10,0) and x 4 the result is
        /// (0,4,0); equal points return from, because the direction normalizes to zero.
        /// </summary>
        private Vector3 GetPointPoinAlogLine(float x, Vector3 from, Vector3 to)
        {
            Vector3 fromTo = (to - from);
            fromTo = Vector3.Normalize(fromTo);
            Vector3 result = x * fromTo + from;
            return result;

        }
    }
}
