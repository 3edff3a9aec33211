namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Marks a component whose [ShowAsButton] methods the inspector shows as buttons
	/// </summary>
	public interface IInspectable
	{
	}
}
