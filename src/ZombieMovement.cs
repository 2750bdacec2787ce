/*
 * Moves a zombie toward a target on the ground plane with a CharacterController. Start plays a
 * pose for its Zombiestye and, unless SceneManager.playermove is set, calls SetTarget. SetTarget
 * picks the player or a waypoint of line and starts motion at once or after a get-up clip. While
 * move is true, Update turns and steps toward target and pins the height to floorY. It also
 * advances along the waypoints and sends Attack within attackdis. ZombieDamageReceiver pauses this
 * by clearing move and isActive, and its isDead flag halts every step.
 */
using UnityEngine;

public class ZombieMovement : MonoBehaviour {
	
	//this is for AI,we set the target is the player's position
	public Vector3 target;
	
	//this is the player's camera;the zombie always chase the maincam
	public GameObject maincam;
	
	//walking speed
	public float footStep = 0.0f;
	
	//this is the destination
	Vector3 curTarget;
	
	Quaternion targetRotation;
	
	public ZombieState myState;

	//find the center bone position for the collider 
	public Transform transCenter;
	CharacterController controller; 
	Animation zombieAnim;
	
	//play or stop AI
	public bool isActive;
	Vector3 relativePos;
	
	//zombie path line
	public GameObject line;
	/// <summary>
	/// This is the index of the waypoint being chased; waypoints are children of line named p1, p2
	/// and so on, so index 0 is p1.
	/// </summary>
	public int lineId;
	/// <summary>
	/// This is the number of waypoints, the child count of line; the last index is count - 1.
	/// </summary>
	public int count;
	 
	public Zombiestye myType;
	
	Vector3 moveStep;
	
	//玩家移动时的僵尸y值
	public float floorY;
	public float pachuangY;
	public GameObject  sceneAnim;
	
	private bool animMove;
	
	//标记行动
	public bool move = true;
	//记录动画名
	public string walkName = "walk";
	Vector2 pV2;
	Vector2 targetV2;
	
	/// <summary>
	/// The distance on the XZ plane at which Attack is sent; LegShot adds 1 to it.
	/// </summary>
	public float attackdis = 3;
	 
	// Use this for initialization
	void Start () {
		// target starts at the camera's position, and SetTarget replaces it.
		target = maincam.transform.position;
		pV2 = new Vector2(transform.position.x,transform.position.z);
		targetV2 = new Vector2(target.x,target.z);
		
		move = false;
		
		lineId = 0;
		
		controller = GetComponent<CharacterController>();
		controller.enabled = true;
		
		zombieAnim = gameObject.GetComponentInChildren<Animation>();
		
		gameObject.GetComponent<ZombieDamageReceiver>().myState = ZombieState.start;
		
		if(line){
			//获取直线下子物体数量
			count = line.transform.childCount;
		}
		
		//动画类型初始化
		switch(myType){
			
			// Zombiestye.knife has no case here or in SetTarget, so such a zombie gets no pose or
			// motion from this component.
			case Zombiestye.walk:
			zombieAnim.Play("idle");
			
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;
			
			case Zombiestye.crawl:
			zombieAnim.Play("idlecrawl");
			// Crawl-type zombies begin as crawlers, so hits and death use the crawl clips.
			GetComponent<ZombieDamageReceiver>().iscrawling = true;
			
			SetFloorY(floorY);
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;
			
			case Zombiestye.run:
			zombieAnim.Play("idle");
			
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;
			
			case Zombiestye.doctorrun:
			zombieAnim.Play("idle");
			
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;
			
			case Zombiestye.pochuang1:
			zombieAnim.Play("idle");
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;
			
			case Zombiestye.pochuang2:
			zombieAnim.Play("idle");
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;
			
			case Zombiestye.sit:
			zombieAnim.Play("sit");
			controller.enabled = true;
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;

            case Zombiestye.grovel:
            zombieAnim.Play("grovel");
            controller.enabled = true;
			if(!SceneManager.playermove){
				SetTarget();
			}

            break;
			
			case Zombiestye.lie:
			zombieAnim.Play("lie");
			controller.enabled = true;
			if(!SceneManager.playermove){
				SetTarget();
			}
			
			break;

            case Zombiestye.beddown:
            zombieAnim.Play("lie");
            controller.enabled = true;
			if(!SceneManager.playermove){
				SetTarget();
			}

            break;
		}
		
		if(sceneAnim != null){
			sceneAnim.SendMessage("PlayAnimation", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( GameManager.State != GameState.Run ){
			return;
		}
		
		if(gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			return;
		}
		
		if(!isActive){
			return;
		}
		
		// The heading ignores height, and the step is footStep units per second along it; the
		// Slerp factor 10 * deltaTime turns most of the way within a few frames.
		if(move){
			curTarget = target;
			relativePos = curTarget - transform.position;
			relativePos.y = 0;
			targetRotation = Quaternion.LookRotation(relativePos);
			
			gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, targetRotation, 10 * Time.deltaTime);
			moveStep = relativePos.normalized*footStep;
			
			controller.Move(moveStep*Time.deltaTime);
			
			// The height is forced to floorY after each move, overriding any vertical motion from
			// the controller.
			SetFloorY(floorY);
			
		}
		
		// Positions are flattened to XZ, so height never affects range checks.
		pV2.x = transform.position.x;
		pV2.y = transform.position.z;
		
		targetV2.x = target.x;
		targetV2.y = target.z;
		
		if(line == null && isActive){	
			// Without a path, Attack is sent every frame in range; the cooldown in ZombieAttack
			// limits actual attacks.
			if( Vector2.Distance(pV2,targetV2) <= attackdis){
				gameObject.SendMessage("Attack");
				move = false;
				gameObject.GetComponent<ZombieDamageReceiver>().myState = ZombieState.attack;
			}
		}else{
			// With three waypoints, lineId goes 0, 1, 2 as each comes within 1 unit. At 2, which
			// equals count - 1, the zombie stops advancing and attacks within attackdis of p3.
			if(lineId == count-1){
				if( Vector2.Distance(pV2,targetV2) <= attackdis){
					gameObject.SendMessage("Attack");
					move = false;
				}
			}else{
				if( Vector2.Distance(pV2,targetV2) <= 1f){
					lineId++;
					target = getposition(lineId);
				}
			}
		}

 
	}
	
	void SetTarget () {
		
		// The target is set before the isActive check, so an inactive zombie still gets a target
		// but no animation or motion.
		gettarget();
		
		if(!isActive){
			return;
		}
		 
		
		switch(myType){
			case Zombiestye.walk:
			zombieAnim.CrossFade("walk");
			movetrue();
			break;

			case Zombiestye.run:
			zombieAnim.CrossFade("run");
			movetrue();
			break;

			case Zombiestye.crawl:
			zombieAnim.CrossFade("crawl");
			movetrue();
			break; 

			case Zombiestye.doctorrun:
			zombieAnim.CrossFade("doctorrun");
			movetrue();
			break;
			
			// Get-up types play their clip first, and movetrue and walk both fire when it ends, so
			// motion waits for the clip's full length.
			case Zombiestye.pochuang1:
			zombieAnim.Play("pochuang1");
			Invoke("movetrue",zombieAnim["pochuang1"].length);
			Invoke("walk",zombieAnim["pochuang1"].length);
			break;
			
			case Zombiestye.pochuang2:
			zombieAnim.Play("pochuang2");
			Invoke("movetrue",zombieAnim["pochuang2"].length);
			Invoke("walk",zombieAnim["pochuang2"].length);
			break;
			
			case Zombiestye.sit:
			zombieAnim.CrossFade("sittostand");
			Invoke("movetrue",zombieAnim["sittostand"].length);
			Invoke("walk",zombieAnim["sittostand"].length);
			break;

            case Zombiestye.grovel:
            zombieAnim.CrossFade("crawltostand");
            Invoke("movetrue", zombieAnim["crawltostand"].length);
            Invoke("walk", zombieAnim["crawltostand"].length);
            break;
			
			case Zombiestye.lie:
			zombieAnim.CrossFade("lietostand");
			Invoke("movetrue",zombieAnim["lietostand"].length);
			Invoke("walk",zombieAnim["lietostand"].length);
			break;

            case Zombiestye.beddown:
            zombieAnim.CrossFade("beddown");
            Invoke("movetrue", zombieAnim["beddown"].length);
            Invoke("walk", zombieAnim["beddown"].length);
            break;
		}
		
	}
	
	
	void OnGUI(){
		
	}
	
	
	void gettarget () {
		if(line == null){
			// Without a path, the target is the object named Player, not maincam.
			target = GameObject.Find("Player").transform.position;
			
		}else{
			
			target = getposition(lineId);
			
		}
		
	}
	
	Vector3 getposition (int i) {
		// If no child is named p plus index plus one, FindChild returns null and this throws.
		return line.transform.FindChild("p"+(i+1)).position;
	}
	
	void movetrue(){
		
		if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			
			// Moves the root to the center bone's XZ while keeping its height, so the body stands
			// where the get-up clip left it before walking starts.
			Vector3 newpos = new Vector3(transCenter.position.x,gameObject.transform.position.y,transCenter.position.z);
			gameObject.transform.position = newpos; 
			move = true;
			
		}
		
	}
	
	void walk(){
		
		// This runs after a get-up clip; a zombie killed during the clip keeps its death
		// animation.
		if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			zombieAnim.Play("walk");
		}
		
	}
	void run(){
		
		if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			zombieAnim.CrossFade("run");
		}
		
	}
	void crawl(){
		
		if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			zombieAnim.CrossFade("crawl");
		}
		
	}
	
	//uses playerheight to set floor; uses for player position move
	void SetFloorY(float y){
		
		gameObject.transform.position = new Vector3(gameObject.transform.position.x,y,gameObject.transform.position.z);
		
	}
}
