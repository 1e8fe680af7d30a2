/*
 * Spawns one effect prefab at the origin and lets the keyboard step through them: Z goes back, X
 * goes forward, C spawns the current one again, and a text label shows the one-based index and
 * name.
 */
using UnityEngine;

public class DemoSceneCode : MonoBehaviour
{
		public string[] EffectName = new string[]{ "Explosion1", "Explosion2", "Explosion3", "Explsoion4", "Explosion5", "Explosion6", "Explosion7", "Explosion8", "Explosion9", "Explosion10" };
		public Transform[] Effect = new Transform[53];
		public GUIText Text1;
		public int i;

		public virtual void Start ()
		{
				Instantiate (Effect [i], Vector3.zero, Quaternion.identity);
		}

		public virtual void Update ()
		{
				Text1.text = ((i + 1) + ":") + EffectName [i];
		
				if (Input.GetKeyDown (KeyCode.Z)) {
						// The index wraps within 0 to 9, matching the ten entries of EffectName,
						// so Z on 0 moves to 9 and X on 9 moves to 0.
						if (i <= 0)
								i = 9;
						else
								i--;
						Instantiate (Effect [i], Vector3.zero, Quaternion.identity);
				}
		
				if (Input.GetKeyDown (KeyCode.X)) {
						if (i < 9)
								i++;
						else
								i = 0;
						Instantiate (Effect [i], Vector3.zero, Quaternion.identity);
				}
		
				if (Input.GetKeyDown (KeyCode.C)) {
						Instantiate (Effect [i], Vector3.zero, Quaternion.identity);
				}
		}
}
