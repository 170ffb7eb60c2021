// the settings popup, opened from a scene's settings button
public class PelviRexSetting : PelviRexPopup<PelviRexSetting>
{
}
