using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Various Message windows.
    /// </summary>
    /// <remarks>
    /// For Bridge Designer only. Not recommended to use it for development.
    /// </remarks>
    public class DRAROVEL_PvlMessages
    {
        /// <summary>
        /// Shows a message with options.
        /// </summary>
        /// <param name="_message">
        /// message
        /// </param>
        /// <param name="_context">
        /// PVL Context
        /// </param>
        /// <returns>
        /// result of a dialog: Abort, Yes, No, Retry, Ignore, Cancel
        /// </returns>
        public static DRAROVEL_PvlModalResult ShowOption(
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            DRAROVEL_PvlOptionDialog dlg ;

            // A new dialog is built for each call; nothing is cached between messages.
            dlg      = new DRAROVEL_PvlOptionDialog( _context );
            // Text must be set before Execute, since Execute shows the dialog and returns only
            // when it closes.
            dlg.Text = _message;
            // The modal result is returned unchanged; which options it can hold is decided by the
            // platform dialog.
            return dlg.Execute();
        }

        /// <summary>
        /// Shows a message.
        /// </summary>
        /// <param name="_title">
        /// title
        /// </param>
        /// <param name="_message">
        /// message
        /// </param>
        /// <param name="_context">
        /// PVL Context
        /// </param>
        public static void ShowInfo(
            String _title,
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            DRAROVEL_PvlInfoDialog dlg ;

            dlg           = new DRAROVEL_PvlInfoDialog( _context ) ;
            // Text and Title are both set before Execute so the dialog opens with its content in
            // place.
            dlg.Text      = _message;
            dlg.Title     = _title;
            dlg.Execute() ;
        }

        /// <summary>
        /// Shows a message with Information title.
        /// </summary>
        /// <param name="_message">
        /// message
        /// </param>
        /// <param name="_context">
        /// PVL Context
        /// </param>
        public static void ShowInfo(
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            // Falls back to the fixed title "Info"; this string is not localised here.
            ShowInfo(
                "Info",
                _message,
                _context
            ) ;
        }

        /// <summary>
        ///  Shows a error message.
        /// </summary>
        /// <param name="_title">
        ///  title
        /// </param>
        /// <param name="_message">
        ///  message
        /// </param>        
        /// <param name="_context">
        ///  PVL Context
        /// </param>
        public static void ShowError(
            String _title,
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            DRAROVEL_PvlErrorDialog dlg ;

            dlg           = new DRAROVEL_PvlErrorDialog( _context ) ;
            // Same order as ShowInfo: content first, then Execute, which returns no result.
            dlg.Text      = _message;
            dlg.Title     = _title;
            dlg.Execute() ;
        }

        /// <summary>
        ///  Shows a error message with "Error" title.
        /// </summary>
        /// <param name="_message">
        ///  message
        /// </param>        
        /// <param name="_context">
        ///  PVL Context
        /// </param>
        public static void ShowError(
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            // Uses the fixed title "Error".
            ShowError(
                "Error",
                _message,
                _context
            ) ;
        }

        /// <summary>
        ///  Shows a warning message.
        /// </summary>
        /// <param name="_title">
        ///  title
        /// </param>
        /// <param name="_message">
        ///  message
        /// </param>        
        /// <param name="_context">
        ///  PVL Context
        /// </param>
        public static void ShowWarning(
            String _title,
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            DRAROVEL_PvlWarningDialog dlg ;

            dlg           = new DRAROVEL_PvlWarningDialog( _context ) ;
            // Set content before Execute, as in the other helpers.
            dlg.Text      = _message;
            dlg.Title     = _title;
            dlg.Execute() ;
        }

        /// <summary>
        ///  Shows a message warning with "Warning" title.
        /// </summary>
        /// <param name="_message">
        ///  message
        /// </param>        
        /// <param name="_context">
        ///  PVL Context
        /// </param>
        public static void ShowWarning(
            String _message,
            DRAROVEL_PvlContext _context
        )
        {
            // Uses the fixed title "Warning".
            ShowWarning(
                "Warning",
                _message,
                _context
            ) ;
        }
    }
}
