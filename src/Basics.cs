/*
 * Starts two endless DOTween yoyo loops. cubeA moves by (-2, 2, 0) from its start and back each
 * second through the DOMove shortcut, and cubeB does the same through the generic DOTween.To
 * getter and setter.
 */
using UnityEngine;

using DG.Tweening; //<- remember to include the namespace

public class Basics : MonoBehaviour {
    public Transform cubeA, cubeB;

    void Start() {
        DOTween.Init(recycleAllByDefault: false, useSafeMode: true, logBehaviour: LogBehaviour.ErrorsOnly);
        //This is a basic example. For more specific examples and features check the OnlineHelp > Examples section
        // Moves cubeA 2 units up and back over 1 seconds, looping forever with a Yoyo type
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        // Moves cubeB the same way using DOTween.To
        DOTween.To(() => {
            // With SetRelative the end value is treated as an offset added to the position this
            // getter reads at start.
            return cubeB.position;
        }, (Vector3 x) => {
            cubeB.position = x;
        }, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
