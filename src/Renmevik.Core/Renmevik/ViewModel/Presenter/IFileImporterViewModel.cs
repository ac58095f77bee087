/*
 * Declares the contract for a view model that imports files as jobs, and the command parameter
 * that turns a routed command's payload into a list of file paths. Parse accepts either one path
 * string or a List<string>, and the two FromArgs overloads let CanExecute and Executed handlers
 * share that conversion.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public interface IFileImporterViewModel : IServiceViewModel
    {
        RoutedCommand FileImportCommand { get; }
        ReadOnlyObservableCollection<IJobViewModel> FileImportJobList { get; }

        IJobViewModel FileImport(FileImportCommandParameter parameter);
        IPresenterItemStatusInfo CreateAndAddStatusInfo(IJobViewModel job, IPresenterItemMatch match);
    }

    public class FileImportCommandParameter
    {
        /// <summary>
        /// Never reassigned, so FileList hands out this same list instance, and changes made
        /// through it are visible in the parameter.
        /// </summary>
        private List<string> m_fileList = new List<string>(); // can never be null

        public FileImportCommandParameter()
        {

        }

        public FileImportCommandParameter(string singleFile)
        {
            m_fileList.Add(singleFile);
        }

        public FileImportCommandParameter(List<string> input)
        {
            // Items are copied one by one, so later changes to the input list do not reach
            // FileList; a null input throws here when the foreach starts.
            foreach (string item in input)
                m_fileList.Add(item);
        }

        public List<string> FileList
        {
            get { return m_fileList; }
        }

        public static FileImportCommandParameter Parse(object input)
        {
            // Stays null for any other payload, null included, and that null is then passed to
            // Guard.ArgumentWrongType under the name parameter.
            FileImportCommandParameter result = null;

            if (input is string)
                result = new FileImportCommandParameter((string)input);
            else if (input is List<string>)
                result = new FileImportCommandParameter((List<string>)input);

            return Guard.ArgumentWrongType<FileImportCommandParameter>("parameter", result);
        }
        public static FileImportCommandParameter FromArgs(CanExecuteRoutedEventArgs e)
        {
            return Parse(e.Parameter);
        }
        public static FileImportCommandParameter FromArgs(ExecutedRoutedEventArgs e)
        {
            return Parse(e.Parameter);
        }

    }
}
