/*
 * Parameterless callback type; handlers receive no details about what was updated.
 */
namespace Renmevik.Model.Session;

public delegate void KeywordManagerUpdatedHandler();
