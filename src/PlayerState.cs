/// <summary>
/// Movement states: Walk, Run, Squat and Stop.
/// </summary>
public enum PlayerState{  
	Walk,  
	Run,  
	Squat,  
	Stop  
}
