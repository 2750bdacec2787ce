/*
 * Holds per-mission settings as public fields with no behaviour; sceondScene and rotateSpeed
 * default to 1, the rest to their type defaults.
 */
using UnityEngine;

public class missioninfo : MonoBehaviour {
    public Missionmode myMode;
    public int zombieNums;
    public GameObject sceneAnm;
    public int anmMode;
    public float animdis;
    public bool camerashake;
    public bool camerasquat;
    public bool Endshowgun;
    public float waittime;
    public int sceondScene = 1;
    public GameObject tips;
    public GameObject endTips;
    public GameObject endAchievement;
    public bool isRun;
    public GameObject daoju;
    public float rotateSpeed = 1;
}
