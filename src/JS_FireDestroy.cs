/*
 * Keeps fire health that ApplyDamage lowers. Update destroys the object once health is zero or
 * below, and caps health at maxHealth.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_FireDestroy : MonoBehaviour
{
    public int curHealth = 100;

    public int maxHealth = 100;

    public bool isOnFire = true;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (curHealth <= 0)
        {
            FireExtinguished();
        }
        if (curHealth > maxHealth)
        {
            curHealth = maxHealth;
        }
    }

    public virtual void ApplyDamage(int damage)
    {
        curHealth -= damage;
    }

    public virtual void FireExtinguished()
    {
        Destroy(gameObject);
    }
}
