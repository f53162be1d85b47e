/*
 * Level exit that persists across loads. When the player touches it and no object tagged enemy is
 * left, it loads the next scene and moves itself and the player to that scene's start points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour {

    public int finlevels;
    int bosschance;
    int rand;
    GameObject target;
    Transform player;
    public float[] xpos = new float[5];
    public float[] ypos = new float[5];
    public float[] xplayer = new float[6];
    public float[] yplayer = new float[6];


    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(this.gameObject);
        player = GameObject.Find("Player").transform;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        target = GameObject.FindWithTag("enemy");
        print(target);

        if (other.transform.tag == "Player" && target == null)
        {
            finlevels++;
            // No boss appears before the eleventh cleared level. At finlevels 11 the chance is 1
            // in 20, and from 30 on bosschance is at least 20, so the boss scene is always chosen.
            bosschance = finlevels - 10;
            rand = Random.Range(1, 21);

            if (bosschance >= rand)
            {
                SceneManager.LoadScene(6);
                // Index 5 of the player tables holds the boss scene start; the exit is destroyed
                // there.
                rand = 5;
                player.position = new Vector3(xplayer[rand], yplayer[rand], 0f);
                player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
                Destroy(this.gameObject);
            }

            else
            {
                rand = Random.Range(0, 4);

                // Scenes 1 to 4 map to table entries 0 to 3.
                SceneManager.LoadScene(rand + 1);
                transform.position = new Vector3(xpos[rand], ypos[rand], 0f);
                player.position = new Vector3(xplayer[rand], yplayer[rand], 0f);
                player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            }
        }
    }
}
