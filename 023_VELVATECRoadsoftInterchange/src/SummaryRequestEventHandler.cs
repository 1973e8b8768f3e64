namespace VELVATEC.Roadsoft.Interchange
{
	// Delegate declaration.  
	internal delegate void SummaryRequestEventHandler( object sender, SummaryRequestEventArgs e );
}
