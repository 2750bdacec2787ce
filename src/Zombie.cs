/// <summary>
/// ZombieState is a zombie's current phase; Zombiestye selects its start and get-up animations.
/// </summary>
public enum ZombieState{  
	start,  
	idle,  
	Run,  
	crawl,  
	hurt,  
	dead,  
	attack,  
	move
}

public enum Zombiestye{  
	walk,
	crawl,
	run,
	doctorrun,
	knife,
	pochuang1,
	pochuang2,
	sit,
	grovel,
	lie,
    beddown,
}
