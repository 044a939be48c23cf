/// <summary>
/// Plain data holder for base and feet joint scale arrays and a head scale.
/// </summary>
public class MySonicData
{
    public float[] baseJointScale;
    public float headJointScale;
    public float[] feetJointScale;

}
