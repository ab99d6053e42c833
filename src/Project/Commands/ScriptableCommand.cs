/*
 * Base class for commands stored as assets, so buttons can reference them in the inspector.
 */
using UnityEngine;
namespace Project.Commands
{
	public abstract class ScriptableCommand : ScriptableObject, ICommand 
	{
		public abstract void Execute ();
	}
}
