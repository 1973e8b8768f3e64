using System;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using C1.Win.C1SuperTooltip;
using C1.Win.C1SuperTooltip.Design;
using System.ComponentModel.Design.Serialization;
using C1.Win.Ribbon.Design;

/// <summary>
/// Editor form bound to the ribbon control's effective tooltip, sharing that tooltip's image store.
/// </summary>
internal class ToolTipEditorForm : TooltipBaseEditorForm
{
	private ToolTipEditor _editor;
	private byte[] _settingsData;

	internal ToolTipEditorForm(ToolTipEditor owner) : base()
	{
		_editor = owner;
		// Requires the owning editor to have set RibbonControl and Context before construction,
		// otherwise this throws.
		OwnerTip = _editor.RibbonControl.EffectiveTooltip;
		Context = _editor.Context;
		Images = OwnerTip.Images;
		
		InitializeTooltipForm ();
	}

	public override ImageEntry GetNewImage()
	{
		ImageEntry newImage = ImageEntry.NewEntry();

		if (newImage != null)
		{
			// Important: we need ensure that image was initialized
			// In another case form works incorrectly assign nulled image
			if (String.IsNullOrEmpty (newImage.Key) ||
				newImage.Image == null)
			{
				newImage = null;
			}
			// We need to have both Item and Tooltip have the same Images collection
			// so we need to update/create images in that collection
			else if(!_editor.RibbonControl.IsExternalTooltip)
			{
				// update embedded tooltip images
				C1.Win.Ribbon.ToolTipSettings settings = _editor.RibbonControl.ToolTipSettings;
				// Reusing an entry with the same key keeps one image per key instead of adding a
				// duplicate.
				int existingImageIndex = settings.Images.IndexOf(newImage.Key);
				if (existingImageIndex >= 0)
				{
					// base form will update item collection as it is done in the beginning of the form
					newImage = settings.Images[existingImageIndex];
				}
				else // image didn't exist before: add it:
				{
					IComponentChangeService svc = (IComponentChangeService)Context.GetService(typeof(IComponentChangeService));
					if (svc == null)
						settings.Images.Add(newImage);
					else
					{
						PropertyDescriptor desc = TypeDescriptor.GetProperties(settings).Find("Images", false);
						// The changing/changed notifications place the Images change in the
						// designer's undo and serialization; without the service the image is
						// added silently.
						svc.OnComponentChanging(settings, desc);
						settings.Images.Add(newImage);
						svc.OnComponentChanged(settings, desc, null, null);
					}
				}
			}
			else
			{
				// With an external tooltip, images go into the owner tooltip's own collection
				// instead of the embedded settings.
				C1SuperTooltipBase owner = OwnerTip;
				int existingImageIndex = owner.Images.IndexOf(newImage.Key);
				if (existingImageIndex >= 0)
				{
					// base form will update item collection as it is done in the beginning of the form
					newImage = owner.Images[existingImageIndex];
				}
				else // image didn't exist before: add it:
				{
					IComponentChangeService svc = (IComponentChangeService)Context.GetService(typeof(IComponentChangeService));
					if (svc == null)
						owner.Images.Add(newImage);
					else
					{
						PropertyDescriptor desc = TypeDescriptor.GetProperties(owner).Find("Images", false);
						svc.OnComponentChanging(owner, desc);
						owner.Images.Add(newImage);
						svc.OnComponentChanged(owner, desc, null, null);
					}
				}
			}
		}
		
		return newImage;
	}

	/// <summary>
	/// Snapshots the embedded tooltip settings as XML bytes so LoadTooltipSettings can restore them
	/// later.
	/// </summary>
	protected override void SaveTooltipSettings()
	{
		MemoryStream ms = new MemoryStream();
		XmlWriter writer = XmlWriter.Create (ms);
		_editor.RibbonControl.ToolTipSettings.Save(writer);
		writer.Close ();

		_settingsData = ms.ToArray();
		ms.Dispose ();
	}
	
	protected override void LoadTooltipSettings()
	{
		// Assumes SaveTooltipSettings ran first; with no snapshot the stream constructor throws.
		MemoryStream ms = new MemoryStream ( _settingsData ) ;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(ms);

		// The snapshot's root element must be named toolTipSettings; otherwise a null node is
		// passed to Load.
		XmlNode _settingsNode = xmlDoc.SelectSingleNode("toolTipSettings");
		
		_editor.RibbonControl.ToolTipSettings.Load (_settingsNode);
		ms.Dispose ();
	}
}
