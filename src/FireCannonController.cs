/*
 * Runs a timed ship skill that shoots a flame. Open starts it only when stage is 0 and base.Fire()
 * succeeds. Update then counts toggle up to fireInterval and calls Finish, which stops the flame,
 * moves the ship back and sets stage to 0. LevelUp restores interval, damage, duration and range
 * from the base fields and ignores its level argument.
 */
using System;
using UnityEngine;

[Serializable]
public class FireCannonController : ShipSkill
{
    public AudioClip fireVoice;
    public Flame fire;
    public WeaponFlag flag;
    public int damage;
    public float toggle;
    public int stage;
    public float baseInterval = 20;
    public GameObject up;
    /// <summary>
    /// Firing duration, assigned only in LevelUp; while it is 0, the first Update after Open
    /// finishes at once.
    /// </summary>
    float fireInterval;
    public float baseRangeWidth;
    public float baseRangeLength;
    public int baseDamage;
    public float baseFireInterval;
    public CameraController cc;
    public GameObject ship;

    public override void Awake()
    {
        base.Awake();
        openFunc = Open;
        rebornFunc = Reborn;
        cc = CameraController.Instance();
        itemName = "ITEM_1";
    }

    public override void Reborn()
    {
        gameObject.SetActive(true);
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        if (stage == 0)
            return;
        else if (stage == 1)
        {
            // With fireInterval 3, the flame stops on the first frame after toggle, advanced by
            // TimerController.deltaTime, reaches 3.
            if (toggle < fireInterval)
                toggle += TimerController.deltaTime;
            else
                Finish();
        }
        else if (stage == 2)
        {
        }
    }

    public override void Open()
    {
        base.Open();
        if (stage == 0 && base.Fire())
        {
            toggle = 0;
            stage = 1;
            FireCannon();
            cc.ShakeCamera(5, fireInterval);
            iTween.MoveTo(ship, iTween.Hash("time", fireInterval, "x", -200, "islocal", true));
        }
    }

    void FireCannon()
    {
        if (fireVoice != null)
            AudioManager.Instance().PlayVoice(fireVoice);
        fire.Fire();
    }

    public override void Close()
    {
        stage = 0;
    }

    public override void Finish()
    {
        iTween.MoveTo(ship, iTween.Hash("time", fireInterval, "x", 0, "islocal", true));
        fire.StopFire();
        Close();
    }

    public override void LevelUp(int _level)
    {
        interval = baseInterval;
        fire.damage = baseDamage;
        fireInterval = baseFireInterval;
        fire.rangeWidth = baseRangeWidth;
        fire.rangeLength = baseRangeLength;
    }
}
