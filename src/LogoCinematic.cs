/*
 * Plays a logo intro with LeanTween: one object slides in from the left and then swings back
 * upright, then a second object drops from above. Each finished tween plays a synthesized boom.
 * The offsets are applied before the tweens start, so every object ends at the pose set in the
 * scene.
 */
using UnityEngine;

public class LogoCinematic : MonoBehaviour {
    public GameObject lean;
    public GameObject tween;

    private void Awake() {
        
    }

    private void Start() {
        tween.transform.localPosition += (-Vector3.right) * 15f;
        // The target is read after the shift, so it equals the starting x.
        LeanTween.moveLocalX(tween, tween.transform.localPosition.x + 15f, 0.4f).setEase(LeanTweenType.linear).setDelay(0f).setOnComplete(playBoom);
        tween.transform.RotateAround(tween.transform.position, Vector3.forward, -30);
        // Delayed 0.4 s so it starts when the slide ends, undoing the -30 degree tilt; the booms
        // fall at 0.4, 0.8 and 1.2 s.
        LeanTween.rotateAround(tween, Vector3.forward, 30f, 0.4f).setEase(LeanTweenType.easeInQuad).setDelay(0.4f).setOnComplete(playBoom);
        lean.transform.position += (Vector3.up) * 5.1f;
        LeanTween.moveY(lean, lean.transform.position.y - 5.1f, 0.6f).setEase(LeanTweenType.easeInQuad).setDelay(0.6f).setOnComplete(playBoom);
    }

    private void playBoom() {
        AnimationCurve volCurve = new AnimationCurve(new Keyframe(0, 1.163155f, 0f, -1f), new Keyframe(0.3098361f, 0f), new Keyframe(0.5f, 0.003524712f));
        AnimationCurve pitCurve = new AnimationCurve(new Keyframe(0.000819672f, 0.007666667f, 0f, 0f), new Keyframe(0.01065573f, 0.002424242f, 0f, 0f), new Keyframe(0.02704918f, 0.007454545f, 0f, 0f), new Keyframe(0.03770492f, 0.002575758f, 0f, 0f), new Keyframe(0.052459f, 0.007090909f, 0f, 0f), new Keyframe(0.06885245f, 0.002939394f, 0f, 0f), new Keyframe(0.0819672f, 0.006727273f, 0f, 0f), new Keyframe(0.1040983f, 0.003181818f, 0f, 0f), new Keyframe(0.1188525f, 0.006212121f, 0f, 0f), new Keyframe(0.145082f, 0.004151515f, 0f, 0f), new Keyframe(0.1893443f, 0.005636364f, 0f, 0f));

        // The clip is rebuilt from the fixed curves on each call.
        AudioClip someClip = LeanAudio.createAudio(volCurve, pitCurve, LeanAudio.options().setVibrato(new Vector3[] { new Vector3(0.1f, 0.0f, 0.0f) }).setFrequency(11025));
        LeanAudio.play(someClip);
    }
}
