/*
 * Parameterless callback type; handlers receive no arguments when it is invoked.
 */
namespace Renmevik.Model.Session;

public delegate void PlaylistContextLoadedHandler();
