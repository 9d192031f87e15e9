/*
 * Event arguments for the asynchronous completion of six invoicing service calls: CFDI
 * cancellation, sending a comprobante, sending XML, and the test versions of those operations. All
 * six classes follow the same pattern. They keep the array of returned values, and their Result
 * property first calls RaiseExceptionIfNecessary and then returns element 0 as object. A caller
 * handling a completed event must read Result only when it is ready to catch an exception, because
 * a failed or cancelled call throws instead of returning a value.
 */
namespace WelroRia.facturacion
{
    public partial class CancelaCFDICompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// This is the raw return array; only its first element is exposed.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The constructor is internal, so only code in this assembly creates these arguments; the
        /// exception and cancelled flag go to the base class.
        /// </summary>
        internal CancelaCFDICompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // This throws InvalidOperationException if the call was cancelled, or a
                // TargetInvocationException that wraps Error if the call failed.
                this.RaiseExceptionIfNecessary();
                // The value is untyped, so the caller casts it to the type the operation returns.
                return this.results[0];
            }
        }
    }

    public partial class sendComprobanteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Same shape as CancelaCFDICompletedEventArgs, used for the completion of sendComprobante.
        /// </summary>
        private object[] results;

        internal sendComprobanteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    public partial class sendXMLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Same shape, used for the completion of sendXML.
        /// </summary>
        private object[] results;

        internal sendXMLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    public partial class testCancelacionesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Same shape, used for the test cancellation call.
        /// </summary>
        private object[] results;

        internal testCancelacionesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    public partial class testSendXMLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Same shape, used for the test XML send.
        /// </summary>
        private object[] results;

        internal testSendXMLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    public partial class testsendComprobanteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Same shape, used for the test comprobante send.
        /// </summary>
        private object[] results;

        internal testsendComprobanteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }
}
