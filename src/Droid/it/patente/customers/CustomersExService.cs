namespace FenneMex.Droid.it.patente.customers {
    using System.Xml.Serialization;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void UnregisterFromMultiCompletedEventHandler(object sender, UnregisterFromMultiCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void UpdateAccessTimeCompletedEventHandler(object sender, UpdateAccessTimeCompletedEventArgs e);
}
