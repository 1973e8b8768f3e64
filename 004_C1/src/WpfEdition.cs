/*
 * WPF edition; the provider checks it in its fixed list, just before the Japanese WPF edition.
 */
using System;

class WpfEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("c02c28b7-1c24-4109-8eb3-f99c3905f3f1"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WPF Edition"; }
    }

    public override string ProductCode
    {
        get { return "S6"; }
    }

}
