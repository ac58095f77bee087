/*
 * Base for drawing objects: each one gets a Guid string as its Id when it is constructed, and the
 * Name and TempName setters raise PropertyChanged with event arguments cached per property name.
 * Derived classes implement Clone and extend DeepCopyTo, and Accept reaches a visitor only if it
 * handles IObjectBase.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Common underlying implementation for Drawing objects
	/// </summary>
	public abstract class ObjectBase : IObjectBase
	{
		#region Constructors
		
		protected ObjectBase()
		{
			m_id = Guid.NewGuid().ToString();
		}

		#endregion
		
		#region Attributes

		// Note: These members are declared as protected so the derived object doesn't have
		// to call accessors to manipulate them (performances)

		protected string m_id;
		
		public string Id
		{
			get {return m_id;}
			internal set {m_id = value;}
		}	
		
		protected string m_name;
		
		public string Name
		{
			get {return m_name;}
			set 
			{
				m_name = value;
				RaisePropertyChanged("Name");
			}
		}	
		
        protected string m_tempName;

        public string TempName
        {
            get {return m_tempName;}
            set 
            {
                m_tempName = value;
                RaisePropertyChanged("TempName");
            }
		}	
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(String propertyName)
		{
			PropertyChangedEventArgs args;

			//Create or reuse event arguments
			lock (g_lock)
			{
				if (!g_argsMap.TryGetValue(propertyName, out args))
				{
					args = new PropertyChangedEventArgs(propertyName);
					g_argsMap.Add(propertyName, args);
				}
			}

			//Assess listeners and fire the event
			PropertyChangedEventHandler 
			ph = PropertyChanged;
			if (ph != null) ph(this, args);
		}
		#endregion
		#region IObjectBase implementation

		public abstract object Clone();

		public virtual void DeepCopyTo(IObjectBase target)
		{
			// Throws InvalidCastException if target is not an ObjectBase. Fields are written
			// directly, so the target raises no PropertyChanged, and its Id is left as it was.
			ObjectBase obj = (ObjectBase)target;
			obj.m_name = m_name;
            obj.m_tempName = m_tempName;
		}

		public virtual void Accept(IVisitor visitor)
		{
			IVisitor<IObjectBase> objectVisitor = visitor as IVisitor<IObjectBase>;

			if(objectVisitor != null)
				objectVisitor.Visit(this);
		}

		#endregion
		#region Property problem detection

		/// <summary>
		/// The compiler drops calls to this method unless DEBUG is defined. It uses reflection to
		/// require that propertyName is a public property of the sender's runtime type.
		/// </summary>
		[Conditional("DEBUG")]
		static private void VerifyProperty(object sender, string propertyName)
		{
			Type type = sender.GetType();
			if(type.GetProperty(propertyName) == null)
				throw new Exception(
					String.Format(ERROR_MSG, propertyName, type.FullName));
		}

		static public bool IsProperty(object sender, PropertyChangedEventArgs e, string propertyName)
		{
			if(sender == null)
				throw new Exception("BindableObject.IsProperty: sender == null");
			return (e.PropertyName == propertyName);
		}

		private static object g_lock = new object();

		private static Dictionary<string,PropertyChangedEventArgs> g_argsMap = new Dictionary<string,PropertyChangedEventArgs>();
		private const string ERROR_MSG = "{0} is not a public property of {1}";
		#endregion
	}
}
