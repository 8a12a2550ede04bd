/*
 * Moves two sprites on LeanTween splines. sprite1 is placed each frame along a looping spline
 * through five scene transforms. sprite2 is tweened once for 1.5 seconds along a fixed path,
 * turned to face its direction.
 */
using UnityEngine;

public class PathSpline2d : MonoBehaviour {
	
	public Transform[] trans;
    public Texture2D spriteTexture;

	private LTSpline cr;
	private GameObject sprite1;
    private GameObject sprite2;
    private float iter;
    
    
    // Use this for initialization
	void Start () {
		
		// trans needs at least five entries; only the first five are used.
		cr = new LTSpline( new Vector3[]{trans[0].position, trans[1].position, trans[2].position, trans[3].position, trans[4].position} );
		
		sprite1 = GameObject.Find("sprite1");
        sprite2 = GameObject.Find("sprite2");
        
        sprite1.AddComponent<SpriteRenderer>();
        sprite1.GetComponent<SpriteRenderer>().sprite = Sprite.Create(spriteTexture,new Rect(0,0,100,100), new Vector2(0.5f,0.5f), 10f);
        
        sprite2.AddComponent<SpriteRenderer>();
        sprite2.GetComponent<SpriteRenderer>().sprite = Sprite.Create(spriteTexture,new Rect(0,0,100,100), new Vector2(0,0), 10f);
        


        // The repeated first and last points act as the spline's end control points.
        LTDescr d = LeanTween.moveSpline(sprite2, new Vector3[]{Vector3.zero, Vector3.zero, new Vector3(1,1, 1),new Vector3(2,1,1), new Vector3(2,1,1)}, 1.5f).setOrientToPath2d(true);
        d.setUseEstimatedTime(true);
	}
   	
	// Update is called once per frame
	void Update () {
		cr.place2d(sprite1.transform, iter);
		
        
        
        // At 0.1 per second, one pass takes about ten seconds. Resetting after the increment keeps
        // the value given to place2d between 0 and 1.
        iter += Time.deltaTime * 0.1f;
        if(iter>1f){
            iter = 0f;
        }
    }
    
    void OnDrawGizmos(){
		if(cr!=null){
			cr.gizmoDraw(-1f);
		}
	}
}
