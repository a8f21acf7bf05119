/// <summary>
/// Signal carrying a scene name; EmitParams emits it with this signal as the sender.
/// </summary>
public class SignalSceneName : Signal<string>
{
	public SignalSceneName(string eventName) : base(eventName) 
	{
	}
    
	public void EmitParams(object dispatcher, string sceneName)
	{
		this.Emit(this, sceneName);
	}
}
