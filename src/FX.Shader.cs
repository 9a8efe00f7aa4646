/// <summary>
/// The FX shader (the other half of FX.cs): alpha, distortion, speed and liquid properties.
/// </summary>
public partial class FX
{
	private string ShaderName()
	{
		return "KX/FX_Distortion";
	}
}
