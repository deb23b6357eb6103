/*
 * Moves a germ in a random wander inside a box read from four marker objects. Start reads the
 * bounds and sets a first velocity. Update adds the velocity to the local position each frame,
 * turns a component back inward whenever a bound is passed, and picks a fresh random velocity
 * after more than a second without a bounce.
 */
using UnityEngine;

public class Germ : MonoBehaviour {

	float xMax;
	float yMax;
	
	float xMin;
	float yMin;

	float x;
	float y;

	float tiempo;
	float angulo;

	public float velocidadMax = 0.05f;

	// Use this for initialization
	void Start () {
		// If any marker is missing, all four bounds stay 0, so the germ is pushed back toward its
		// parent's origin on both axes.
		if (GameObject.Find ("xMax") != null && GameObject.Find ("yMax") != null && GameObject.Find ("xMin") != null && GameObject.Find ("yMin") != null) {
			xMax = GameObject.Find ("xMax").transform.localPosition.x;
			yMax = GameObject.Find ("yMax").transform.localPosition.y;
			
			xMin = GameObject.Find ("xMin").transform.localPosition.x ;
			yMin = GameObject.Find ("yMin").transform.localPosition.y ;
		}
		x = Random.Range (-velocidadMax, velocidadMax);
		y = Random.Range (-velocidadMax, velocidadMax);

		angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
	}
	
	// Update is called once per frame
	void Update () {
		tiempo += Time.deltaTime;
		
		if (transform.localPosition.x > xMax) {
			// Past xMax, x becomes a value between -velocidadMax and 0, e.g. -0.05 to 0 with the
			// default, so the germ heads left; the other three checks mirror this.
			x = Random.Range (-velocidadMax, 0);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0;
		}
		
		if (transform.localPosition.x < xMin) {
			x = Random.Range (0, velocidadMax);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0;
		}
		
		if (transform.localPosition.y > yMax) {
			y = Random.Range (-velocidadMax, 0);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0;
		}
		
		if (transform.localPosition.y < yMin) {
			y = Random.Range (0, velocidadMax);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0;
		}

		if (tiempo > 1) {
			x = Random.Range (-velocidadMax, velocidadMax);
			y = Random.Range (-velocidadMax, velocidadMax);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0;
		}
		// x and y are distances per frame, not per second.
		transform.localPosition = new Vector3 (transform.localPosition.x + x, transform.localPosition.y + y, transform.localPosition.z);
		
	}
}
