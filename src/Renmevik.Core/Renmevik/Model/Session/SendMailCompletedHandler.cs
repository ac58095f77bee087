/*
 * Completion callback using AsyncCompletedEventArgs, whose Error and Cancelled properties report
 * the outcome.
 */
using System.ComponentModel;

namespace Renmevik.Model.Session;

public delegate void SendMailCompletedHandler(object sender, AsyncCompletedEventArgs e);
