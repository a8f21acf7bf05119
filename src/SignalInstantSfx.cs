/*
 * Signal carrying a position and a sound effect name; EmitParams emits them with this signal as
 * the sender.
 */
using UnityEngine;

public class SignalInstantSfx : Signal<Vector3, InstantSfxNames>
{
    public SignalInstantSfx(string eventName) : base(eventName) 
	{
	}
    
	public void EmitParams(object dispatcher, Vector3 position, InstantSfxNames sfxName)
	{
		this.Emit(this, position, sfxName);
	}
}
