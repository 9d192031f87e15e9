namespace WelroRia.facturacion
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void CancelaCFDICompletedEventHandler(object sender, CancelaCFDICompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void sendComprobanteCompletedEventHandler(object sender, sendComprobanteCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void sendXMLCompletedEventHandler(object sender, sendXMLCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void testCancelacionesCompletedEventHandler(object sender, testCancelacionesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void testSendXMLCompletedEventHandler(object sender, testSendXMLCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void testsendComprobanteCompletedEventHandler(object sender, testsendComprobanteCompletedEventArgs e);
}
