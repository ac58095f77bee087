/*
 * Declares startup operations: a boolean Init, plus loaders for an initial match or playlist
 * context.
 */
namespace Renmevik.Model.Presenter
{
	public interface IInitManager
	{
		bool Init();
		void LoadInitHostedMatch();
        void LoadInitEmbeddedMatchOrPlaylistContext();
    }
}
