/// <summary>
/// Signal carrying a target station index; EmitParams emits it with this signal as the sender.
/// </summary>
public class SignalTunerMove : Signal<int>
{
	public SignalTunerMove(string eventName) : base(eventName) 
	{
	}
    
	public void EmitParams(object dispatcher, int targetStationIndex)
	{
		this.Emit(this, targetStationIndex);
	}
}
