/*
 * Drives an enemy leftwards along x at its speed, ten times faster while not stopped and the
 * EnemyManager center-distance check passes; StopMove and ResumeMove toggle the entity's
 * velocityOff.
 */
using System;
using UnityEngine;

[Serializable]
public class StraightPath : CustomPath
{
    public override void Awake() // Awake spielt vor Start
    {
        myTransform = transform; //initialisiert myTransform mit dem Transform des GameObjektes, in dem das Script liegt
        this.ent = this.GetComponent(typeof(Entity)) as Entity;
        this.enemy = this.GetComponent(typeof(Enemy)) as Enemy;
        col = GetComponent<BoxCollider>();
    }

    public override void Start()
    {
        // Relies on Awake having already set ent and enemy.
        ent.velocity.y = 0;
        ent.velocity.z = 0;
        ent.velocityOff = false;
        ent.velocity.x = -(enemy.GetSpeed());
    }
    
    public override void Update()
    {
        // Half the collider width is the distance argument, e.g. size.x 4 gives 2.
        if (!stopMove && EnemyManager.Instance().CheckCenterDistance(myTransform, col.size.x / 2))
        {
            ent.velocity.x = -(enemy.GetSpeed()) * 10;
        } else {
            ent.velocity.x = -(enemy.GetSpeed());
        }
    }

    public virtual void StopMove()
    {
        ent.velocityOff = true;
    }

    public virtual void ResumeMove()
    {
        ent.velocityOff = false;
    }
}
