/*
 * Builds a spline from the positions of five scene transforms and moves the object named Avatar1
 * along it over 6.5 s. When that move finishes, it sends Avatar1 back through the same points in
 * reverse. The spline is also drawn in red as editor gizmos.
 */
using UnityEngine;

public class PathSplines : MonoBehaviour {
	public Transform[] trans;

	LTSpline cr;

	GameObject avatar1;
	float iter=0.0f;
	 void OnEnable(){
		// trans needs at least five entries. Positions are read only when the component is
		// enabled, so later moves of the transforms are not picked up until it is re-enabled.
		cr = new LTSpline( new Vector3[]{
            trans[0].position,
			trans[1].position,	
			trans[2].position,	
            trans[3].position,
            trans[4].position
		});
	}

	// Use this for initialization
	void Start() {
		avatar1 = GameObject.Find("Avatar1");

		LeanTween.move(avatar1, cr, 6.5f).setOrientToPath(true).setRepeat(1).setOnComplete( () => {
				Vector3[] coords = new Vector3[] {
                trans[4].position,
                trans[3].position,	
                trans[2].position,	
                trans[1].position,
                trans[0].position
					};
				LeanTween.moveSpline(avatar1, coords, 6.5f);
			}).setEase(LeanTweenType.easeOutQuad);
	}
	
	// Update is called once per frame
	void Update(){
		iter += Time.deltaTime*0.07f;
		if(iter>1.0f)
			iter=0.0f;

	}

	void OnDrawGizmos(){
        // Gizmos can be drawn in the editor before OnEnable has ever run, so the spline is built
        // here on demand.
        if (cr == null) {
			OnEnable();
		}

		Gizmos.color = Color.red;
        if (cr != null) {
			cr.gizmoDraw(-1);
		}
	}
}
