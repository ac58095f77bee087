namespace Renmevik.Model.Presenter
{
	/// <summary>Status of task doing with a presenter item.
	/// Typed and is progress awarre.
	/// </summary>
	public interface IPresenterItemStatusInfo
		: System.ComponentModel.INotifyPropertyChanged    
	{
		/// <summary>
		/// Kind of task and its progress as a percentage.
		/// </summary>
		PresenterItemStatusInfoEnum StatusInfo { get; }
		double ProgressPercent { get; }
	}
}
