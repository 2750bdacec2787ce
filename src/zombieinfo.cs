/*
 * Plain data component holding per-zombie settings as public fields, with no methods or set
 * defaults.
 */
using UnityEngine;

public class zombieinfo : MonoBehaviour {
    public Zombiestye myStye;
    public string walkname;
    public float nexttime;
    public float zombiespeed;
    public int zombietype;
    public Transform nextzombie;
    public float pochuangY;
    public float atcDis;
    public GameObject zAnimation;
}
