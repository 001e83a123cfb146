using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple timer component that executes a list of event delegates after a delay.
/// </summary>

public class DelayedMessage : DelayedAction {
	[HideInInspector]
	public List<EventDelegate> Message = new List<EventDelegate>();
	
	/// <summary>
	/// Runs every event delegate in Message once the delay ends.
	/// </summary>
	public override void Execute ( ){
		EventDelegate.Execute (Message);
	}
}
