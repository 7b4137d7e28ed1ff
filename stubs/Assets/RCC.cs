// Stand-in for the Realistic Car Controller settings (RCC_Settings).
public class RCC_Settings
{
    public enum MobileController { TouchScreen, SteeringWheel }

    public static RCC_Settings Instance = new RCC_Settings();

    public MobileController mobileController;

    internal static void Reset()
    {
        Instance = new RCC_Settings();
    }
}
