// Stand-in for NGUI's EventDelegate, written for this project.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback ();

	public Callback callback;

	public EventDelegate (Callback callback)
	{
		this.callback = callback;
	}

	// A callback already in the list is not added twice.
	public static EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.callback == callback)
				return d;
		EventDelegate added = new EventDelegate (callback);
		list.Add (added);
		return added;
	}

	public void Execute ()
	{
		callback ();
	}
}
