using UnityEngine;

/// <summary>
/// Fixed-length history of samples for one graph line; index 0 is newest.
/// </summary>
public class Channel
{
	public bool isActive;

	public float[] _data = new float[Graph.MAX_HISTORY];
	
	public Color _color = Color.white;
	
	/// <summary>
	/// Creates a new insance of Channel
	/// </summary>
	public Channel( Color _C)
	{
		_color = _C;
	}

	/// <summary>
	/// Feed the Channel with the new data to be drawn
	/// </summary>
	public void Feed( float val)
	{
		// Shifts every sample one slot older, dropping the oldest; costs MAX_HISTORY moves per
		// feed.
		for( int i = Graph.MAX_HISTORY - 1; i >= 1; i-- )
		{
			_data[i] = _data[i-1];
		}
		
		_data[0] = val;
	}
}



public class Graph {

	public const int MAX_HISTORY = 1024;

	public const int MAX_CHANNELS = 3;

	public static float YMin = -1;
	
	public static float YMax = 1;
	
	public static Channel[] channel = new Channel[ MAX_CHANNELS ];
	
	/// <summary>
	/// Three channels, one per colour, created once on first use of Graph.
	/// </summary>
	static Graph ()
	{
		channel[0] = new Channel( Color.red );
		
		channel[1] = new Channel( Color.green );
		
		channel[2] = new Channel( Color.blue );
	}
}
