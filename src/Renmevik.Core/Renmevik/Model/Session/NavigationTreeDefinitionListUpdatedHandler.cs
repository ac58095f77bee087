/*
 * Parameterless callback type; handlers get no details of what changed in the list.
 */
namespace Renmevik.Model.Session;

public delegate void NavigationTreeDefinitionListUpdatedHandler();
