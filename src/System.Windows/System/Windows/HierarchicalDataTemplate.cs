namespace System.Windows {

	/// <summary>
	/// Provides the rule for how to present data that has an inherent hierarchy. In other words, if you have objects that have sub-objects (for example, a CompanyEmployees object might have a sub-object that is a collection of Employee objects), you can use a HierarchicalDataTemplate to specify how to display the parent object and its sub-objects.
	/// </summary>
	public class HierarchicalDataTemplate : global::System.Windows.HierarchicalDataTemplate {
	}

}
