/*
 * Spawns a random set of enemies each time a scene loads, and survives the loads itself. A points
 * budget is spent on enemies that cost 1 to 3 each. Turrets and minions are placed at free slots
 * from per-level position tables. The cost also scales each enemy's health and damage, and after
 * every populated level the budget grows by one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Wraps one float array so the Inspector can edit a table of positions for each level.
/// </summary>
[System.Serializable]
public class Floats {
    public float[] positions;

    public Floats() {  }
}

public class EnemyGen : MonoBehaviour {

    public int points;
    int rand;
    int type;
    int pos;
    public GameObject[] enemy;
    public int minionsmax;
    public int turretsmax;
    public Floats[] minionX;
    public Floats[] minionY;
    public Floats[] turretX;
    public Floats[] turretY;
    ArrayList turtaken = new ArrayList();
    ArrayList mintaken = new ArrayList();

    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(this.gameObject);
	}

    void OnLevelWasLoaded(int level)
    {
        // Turns the build index into an index into the position tables; scene 7 becomes 6 and is
        // skipped below.
        level--;

        turtaken.Clear();
        mintaken.Clear();

        int remaining = points;
        int minions = minionsmax;
        int turrets = turretsmax;

        if (level != 6)
        {
            do
            {
                GameObject spawned = null;
                // rand is both the cost and the strength multiplier; Range with integer bounds
                // returns 1, 2 or 3.
                rand = Random.Range(1, 4);
                if (remaining - rand >= 0)
                {
                    // Types 0 and 1 are turrets with two slots, and types 2 to 6 are minions with
                    // ten slots. A draw spawns nothing and the loop draws again if its cost
                    // exceeds the budget, its kind has no quota left or its slot is taken.
                    type = Random.Range(0, 7);
                    if (type < 2 && turrets > 0)
                    {
                        pos = Random.Range(0, 2);
                        if (!turtaken.Contains(pos))
                        {
                            turrets--;
                            turtaken.Add(pos);
                            remaining -= rand;
                            spawned = Instantiate(enemy[type], new Vector3(turretX[level].positions[pos], turretY[level].positions[pos], 0f), Quaternion.identity);
                            // Health is multiplied by the cost, so a cost-3 enemy has triple the
                            // prefab's health.
                            spawned.GetComponent<EnemyBasic>().maxhealth *= rand;
                            spawned.SetActive(true);
                        }
                    }
                    else if (type > 1 && minions > 0)
                    {
                        pos = Random.Range(0, 10);
                        if (!mintaken.Contains(pos))
                        {
                            minions--;
                            mintaken.Add(pos);
                            remaining -= rand;
                            spawned = Instantiate(enemy[type], new Vector3(minionX[level].positions[pos], minionY[level].positions[pos], 0f), Quaternion.identity);
                            spawned.GetComponent<EnemyBasic>().maxhealth *= rand;
                            spawned.SetActive(true);
                        }
                    }
                }
                // Damage grows by half its value for each cost point above 1: base 4 with cost 3
                // gives 4 + 4 * 2 / 2 = 8.
                if (spawned != null)
                {
                    if (type == 0)
                    {
                        spawned.GetComponent<Turret>().damage += spawned.GetComponent<Turret>().damage * (rand - 1) / 2f;
                    }
                    else if (type == 1)
                    {
                        spawned.GetComponent<Turret>().damage += spawned.GetComponent<Turret>().damage * (rand - 1) / 2f;
                    }
                    else if (type == 2)
                    {
                        spawned.GetComponent<Paladin>().damage += spawned.GetComponent<Paladin>().damage * (rand - 1) / 2;
                    }
                    else if (type == 3)
                    {
                        spawned.GetComponent<Dwarf>().damage += spawned.GetComponent<Dwarf>().damage * (rand - 1) / 2f;
                    }
                    else if (type == 4)
                    {
                        spawned.GetComponent<Skeleton>().damage += spawned.GetComponent<Skeleton>().damage * (rand - 1) / 2f;
                    }
                    else if (type == 5)
                    {
                        spawned.GetComponent<Vampire>().damage += spawned.GetComponent<Vampire>().damage * (rand - 1) / 2;
                    }
                    else if (type == 6)
                    {
                        spawned.GetComponent<Zombie>().damage += spawned.GetComponent<Zombie>().damage * (rand - 1) / 2;
                    }
                }
            } while (remaining > 0 && minions + turrets > 0);

            // Raising points after each populated scene makes later levels costlier to fill.
            points++;
        }
	}
	
}
