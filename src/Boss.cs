/*
 * Boss advanced through NextStage. Each call costs one of four health points, moves the boss to
 * the next teleport entry and raises its spin rate; the fourth call removes the player and UI and
 * loads scene 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ordinates
{
    public float x;
    public float y;
}

public class Boss : MonoBehaviour
{
    public GameObject room;
    public ordinates[] teleport;
    public float degpersec;

    int hit = 0;
    float currenthealth = 4;

    // Update is called once per frame
    void Update()
    {
        // Spin rate scales with the stage count, so the boss does not rotate before its first hit.
        gameObject.transform.Rotate(0, 0, degpersec * Time.deltaTime * hit);
    }

    public void NextStage()
    {
        currenthealth--;
        if (currenthealth <= 0)
        {
            Destroy(GameObject.Find("UI"));
            Cursor.visible = true;
            Destroy(GameObject.Find("Player"));
            SceneManager.LoadScene(10);
            Destroy(gameObject);
        }
        gameObject.transform.position = new Vector3(teleport[hit].x, teleport[hit].y, 0);
        hit++;
        room.GetComponent<Rotate>().stage = hit;
    }
}
