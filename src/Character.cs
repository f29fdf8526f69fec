/// <summary>
/// Holds one lazily created shared instance with a Power object and a facing flag that starts true,
/// though the public constructor still allows other instances.
/// </summary>
public class Character {
	private Power power;
	private static Character instance = null;
	private bool isFacingRight;

	public Character () {
		Power = new Power ();
		IsFacingRight = true;
	}

	public Power Power {
		get {
			return power;
		}
		set 
		{
			power = value;
		}
	}

	public bool IsFacingRight {
		get {
			return isFacingRight;
		}
		set {
			isFacingRight = value;
		}
	}

	public static Character Instance {
		get {
			if (instance == null) {
				instance = new Character ();
			}
			return instance;
		}
	}

}
