using System;

namespace Renmevik.Model.Presenter
{
	/// <summary>
	/// Cached state informations.
	/// </summary>
	public class PresenterItemPropertyState
	{
		/// <summary>
		/// Null when the retrieval succeeded.
		/// </summary>
		System.Exception	m_error;        //* If retrieval resulted in an error this holds the error
		string[]            m_propertyList; //* The list of properties retrieved

		/// <summary>
		/// Stores the result of one property retrieval, the error or null together with the
		/// properties asked for.
		/// </summary>
		public PresenterItemPropertyState(System.Exception error, string[] propertyList)
		{
			m_error         = error;
			m_propertyList  = propertyList;
		}

		public System.Exception Error
		{
			get { return m_error; }
		}

		public string[] PropertyList
		{
			get { return m_propertyList; }
		}
	}
}
