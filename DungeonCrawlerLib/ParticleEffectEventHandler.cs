namespace DungeonCrawlerLib
{
	/// <summary>
	/// Class designed to contain event logic and/or callbacks
	/// </summary>
	public class ParticleEffectEventHandler
	{
		/// <summary>
		/// Does nothing by default; subclasses override to act when an effect deactivates.
		/// </summary>
		public virtual void OnDeactivateAction()
		{
		}
	}
}
