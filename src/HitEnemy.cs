/*
 * Each Enemy-tagged collider entering this trigger takes GameConstant.PlayerHitPower damage
 * through its DamageManager component.
 */
using UnityEngine;

public class HitEnemy : MonoBehaviour
{
    public float Power = 10;
    void Start()
    {
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Enemy"))
        {
            other.gameObject.GetComponent<DamageManager>().ApplyDimage(GameConstant.PlayerHitPower);
        }
    }
}
