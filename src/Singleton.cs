/*
 * Lazily creates one shared instance of T per type argument: getInstance uses a double-checked
 * lock, Instance creates without locking, and _Instance returns the current instance, possibly
 * null, without creating one.
 */
using UnityEngine;

public class Singleton<T> where T : class, new()
{
	private static T _instance;	
	private static readonly object syslock = new object();  
	
	public static T getInstance() 
	{
	    if(_instance == null) 
		{  
		    lock (syslock) 
			{  
			    if(_instance == null) 
				{
				    _instance = new T();  
				}
			}
		}
		return _instance;
	}
	
    public static T Instance
    {  
        get {
            if(_instance == null) 
			{
			    _instance = new T();  
            }
            return _instance;
        }
    }

    public static T _Instance
    {
        get
        {
            return _instance;
        }
    }
}
