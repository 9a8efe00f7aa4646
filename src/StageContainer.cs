/*
 * Holds the stage list as an untyped ArrayList, so each item must be cast when read.
 */
using System.Collections;

public class StageContainer
{
	public ArrayList StageList;
}
