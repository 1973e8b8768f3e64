/*
 * Defines combinable states that describe whether a sign image can be imported, with each state
 * carrying a readable description.
 */
using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Sign {
    /// <summary>
    /// Each value is a distinct power of two, so states can be combined with bitwise OR. NotSet is
    /// zero, so HasFlag(NotSet) is true for every value.
    /// </summary>
    [Flags()]
    public enum ImporatableImageState {
        [Description("Unknown State/Not-Set")]
        NotSet = 0,
        [Description("Image is already in database")]
        AlreadyInDB = 1,
        [Description("Image is importable")]
        Importable = 2,
        [Description("Image found, but matching MUTCD code was not found")]
        MUTCDNotFound = 4,
        [Description("MUTCD found, but no matching image found")]
        NoImageFileFound = 8,
        [Description("MUTCD found, and multiple matching images found.")]
        MultipleImagesFound = 16
    }
}
