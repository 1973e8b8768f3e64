using VELVATEC.Roadsoft.Culvert;
using VELVATEC.Roadsoft.Shared.FileStore;
using Xunit;

namespace Tests.ModulesThree
{
	public class CulvertPhotoStoreTests
	{
		// The culvert-only photo actions are told to the shared photo store as its nearest action:
		// a survey or evaluation-location change as a location change, a demotion as unspecified.
		[Theory]
		[InlineData(CulvertPhotoStoreActionType.UpdateSurvey, PhotoStoreActionType.UpdateLocation, FileStoreActionType.Modify)]
		[InlineData(CulvertPhotoStoreActionType.UpdateEvaluationLocation, PhotoStoreActionType.UpdateLocation, FileStoreActionType.Modify)]
		[InlineData(CulvertPhotoStoreActionType.DemotedToPhotoStoreFile, PhotoStoreActionType.Unspecified, FileStoreActionType.Modify)]
		[InlineData(CulvertPhotoStoreActionType.Delete, PhotoStoreActionType.Delete, FileStoreActionType.Delete)]
		public void CulvertActionsMapOntoTheSharedActions(CulvertPhotoStoreActionType action, PhotoStoreActionType photoAction, FileStoreActionType fileAction)
		{
			var args = new CulvertPhotoStoreEventArgs(action, null);

			Assert.Equal(action, args.CulvertPhotoStoreAction);
			Assert.Equal(photoAction, args.PhotoStoreAction);
			Assert.Equal(fileAction, args.Action);
		}
	}
}
