/// <summary>
/// 広告設定: which ad network the escape game uses. The callers try AppLovin first and
/// i-mobile/maio second, and run both if both are set, so set one.
/// Chosen: AppLovin, the one every caller checks first.
/// </summary>
public class AdSetting {

	public static bool AppLovin = true;

	public static bool iMobile = false;
}
