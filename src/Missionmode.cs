/// <summary>
/// Game modes; SetDead ends the mission in DeathMode and SceondMode.
/// </summary>
public enum Missionmode{  
	DeathMode = 0,  
	FindMode = 1,  
	SceondMode = 2,  
	EndlessMode = 3
}
