// Stand-in for the car controller package's settings asset (RCC_Settings): the settings object,
// made once on first use.
public class RCC_Settings : UnityEngine.Object
{
    static RCC_Settings instance;
    public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }
}
