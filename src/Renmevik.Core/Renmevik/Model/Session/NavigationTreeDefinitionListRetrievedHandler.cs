/*
 * Callback type whose only argument is a NavigationTreeDefinitionList.
 */
namespace Renmevik.Model.Session;

using Renmevik.Library.Base;

public delegate void NavigationTreeDefinitionListRetrievedHandler(NavigationTreeDefinitionList navigationTreeDefinitionList);
