/*
 * Builds one DOTween sequence on target. Over the first second it rises to y 2 while turning to
 * 135 degrees, then it squashes its y scale to 0.2 over the next second. A relative x move of 4
 * spans the whole two seconds, and everything loops as a single unit.
 */
using UnityEngine;

using DG.Tweening; //<- remember to include the namespace

public class Sequences : MonoBehaviour {

    // Target reference
    public Transform target;

    void Start() {
        // First create the DOTween Sequence
        Sequence animation = DOTween.Sequence();
        // Fill the sequence with the tweens you want and if you want you can also insert delays.
        // Here we move target up
        animation.Append(target.DOMoveY(2, 1));
        // And here we make it face another direction while doing the above movement at the same time
        animation.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        // Yet here we make it scale on the Y axis after the movement
        animation.Append(target.DOScaleY(0.2f, 1));
        // Here, instead, we insert the movement in the zero po:sition of the sequence, which means that it will start with the same
        // duration of the whole sequence (as it contains everything else) while everything else will play according to its place in the sequence.
        animation.Insert(0, target.DOMoveX(4, animation.Duration()).SetRelative());
        // Lastly we set the whole sequence to loop 4 times back and forth (meaning 8 runs total, since it rewinds on every loop). Notice that this loop
        // is not applied to all the Tweeners in the sequence, but to the sequence itself
        animation.SetLoops(4, LoopType.Yoyo);
        // Your sequence is ready - it will start automatically since autoPlay is true by default
    }
}
