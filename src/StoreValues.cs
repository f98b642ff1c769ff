/// <summary>
/// Groups public static integer settings that any code may read or overwrite at runtime, since none
/// are readonly.
/// </summary>
public class StoreValues 
{
	public static int PREGUNTA_CORRECTA 	= 10;
	public static int POWERUP_50 			= 50;
	public static int POWERUP_TIEMPO 		= 60;
	public static int POWERUP_OTRO 			= 70;
	public static int POWERUP_RETRY 		= 50;
	public static int POWERUP_RULETA 		= 50;
	public static int VIDA	 				= 150;
}
