/*
 * Spins the object about z at degpersec while stage is non-zero. Stage 1 caps the angle at 90
 * degrees and stage 2 at 270.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public float degpersec;
    public int stage;

    // Update is called once per frame
    void Update () {
        if (stage != 0)
        {
            gameObject.transform.Rotate(0, 0, degpersec * Time.deltaTime);
        }

        if (stage == 1)
        {
            // Rotation still runs each frame, so at stage 1 an angle pushed from 89 to 92 is
            // snapped back to 90.
            if (gameObject.transform.rotation.eulerAngles.z > 90f)
            {
                gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
            }
        }

        if (stage == 2)
        {
            if (gameObject.transform.rotation.eulerAngles.z > 270)
            {
                gameObject.transform.eulerAngles = new Vector3(0, 0, 270);
            }
        }
    }
}
