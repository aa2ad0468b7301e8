// Stand-in for the LeanTween animation library: move and scale of a RectTransform (its localPosition and
// localScale), linear over time on the game clock, run by the same TweenRunner as iTween.
using UnityEngine;

public class LeanTween
{
    public static void move(RectTransform rectTrans, Vector3 to, float time)
    {
        Vector3 from = new Vector3();
        TweenRunner.Add(rectTrans.gameObject, time, 0f, () => from = rectTrans.localPosition,
            k => rectTrans.localPosition = Vector3.Lerp(from, to, k), null, null, null);
    }

    public static void scale(RectTransform rectTrans, Vector3 to, float time)
    {
        Vector3 from = new Vector3();
        TweenRunner.Add(rectTrans.gameObject, time, 0f, () => from = rectTrans.localScale,
            k => rectTrans.localScale = Vector3.Lerp(from, to, k), null, null, null);
    }
}
