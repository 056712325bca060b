/*
 * A lookup table that maps an entry ID to its database entry.
 */
using System.Collections.Generic;

internal class DatabaseTable : 
		Dictionary<ID, DatabaseEntry>
{
	public DatabaseTable ()
	{
	}
}
