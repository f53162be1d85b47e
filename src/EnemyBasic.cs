using UnityEngine;

public class EnemyBasic : MonoBehaviour
{
    public float maxhealth;
    float currenthealth;

    // Start is called before the first frame update
    void Start()
    {
        currenthealth = maxhealth;
    }

    /// <summary>
    /// Destroys the enemy once total damage reaches maxhealth; there is no lower limit on the
    /// damage value.
    /// </summary>
    public void TakeDamage(float damage) {
        currenthealth -= damage;
        if (currenthealth <= 0) {
            Destroy(gameObject);
        }
    }
}
