/*
 * Signal carrying a text and a color; EmitParams emits them with this signal as the sender.
 */
using UnityEngine;

public class SignalColoredMessage : Signal<string, Color>
{
    public SignalColoredMessage(string eventName) : base(eventName) 
	{
	}
    
	public void EmitParams(object dispatcher, string text, Color color)
	{
		this.Emit(this, text, color);
	}
}
