public class GameConfig1 {
	// On: the shop's buy buttons open the buy window (SMS payment); off: they do nothing.
	public static bool SMS_VERSION = true;
}
