/*
 * Supplies the drainage structure icon set to the shared ImageProvider base as one fallback item
 * plus a list of items, each pairing a deferred resource lookup with a set of tags. The list holds
 * module icons at five square sizes, then add, delete, edit and draw icons at the same five sizes,
 * the action icons also carrying a "DrainageStructure" tag. A static constructor appends the
 * shared stormwater Delete, Help and Map collections to that list. The instance constructor then
 * hands the list and the fallback to the base class. Both fields are static, so every instance is
 * built from the same two objects.
 */
using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Properties;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    /// <summary>
    /// Sealed, so no subclass can extend the catalogue; new icons for this type go into the list
    /// below or are pulled in through the static constructor.
    /// </summary>
    public sealed class DrainageStructureImageProvider
        : ImageProvider
    {
        /// <summary>
        /// Fallback item passed to the base next to the list. It reads the same 48x48 module
        /// resource with the same two tags as the third list entry, but it is a separate ImageItem
        /// object and is not itself in the list.
        /// </summary>
        private static readonly ImageItem _Default = new(
            () =>
                {
                    // The lambda reads the resource property only when the delegate is invoked,
                    // not when this static field is initialized, so building the type loads no
                    // bitmap up front.
                    return Resources.drain48png;
                },
            new List<ImageTag>()
            {
                 ImageTag.Tags.Module,
                 ImageTag.Tags.Size48x48
            }
        );

        /// <summary>
        /// Static, mutable list that is filled in two stages: the 25 entries written here, then the
        /// shared collections added by the static constructor. Module entries carry Module plus a
        /// size tag and no subject tag. Action entries carry a size, an action and the
        /// "DrainageStructure" subject tag but no Module tag. The two groups therefore share only
        /// their size tags.
        /// </summary>
        private static readonly List<ImageItem> _Bag =
            new List<ImageItem>()
                {
                    new (
                            () =>
                                {
                                    // Each size tag matches the numeric suffix of the resource it
                                    // returns, for example Size16x16 with drain16png and
                                    // Size128x128 with drain128png. When adding or changing a
                                    // size, keep the tag and the resource in step so the tag
                                    // describes the image it labels.
                                    return Resources.drain16png;
                                },
                            new List<ImageTag>() { ImageTag.Tags.Module, ImageTag.Tags.Size16x16 }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain32png;
                                },
                            new List<ImageTag>() { ImageTag.Tags.Module, ImageTag.Tags.Size32x32 }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain48png;
                                },
                            new List<ImageTag>() { ImageTag.Tags.Module, ImageTag.Tags.Size48x48 }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain64png;
                                },
                            new List<ImageTag>() { ImageTag.Tags.Module, ImageTag.Tags.Size64x64 }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain128png;
                                },
                            new List<ImageTag>() { ImageTag.Tags.Module, ImageTag.Tags.Size128x128 }
                        ),
                    // ADD
                    new (
                            () =>
                                {
                                    // Each action entry is built from three tags: a size, the
                                    // action, and a subject tag constructed from a string. The
                                    // subject string is written out separately in each of the
                                    // twenty action entries. Keeping the text identical everywhere
                                    // keeps all four action groups under one subject.
                                    return Resources.drain_add16;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size16x16,
                                ImageTag.Tags.Actions.Add,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_add32;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size32x32,
                                ImageTag.Tags.Actions.Add,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_add48;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size48x48,
                                ImageTag.Tags.Actions.Add,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_add64;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size64x64,
                                ImageTag.Tags.Actions.Add,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_add128;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size128x128,
                                ImageTag.Tags.Actions.Add,
                                new ImageTag("DrainageStructure")
                            }
                        ),

                    // DELETE
                    new (
                            () =>
                                {
                                    // The delete group mirrors the add group, with
                                    // ImageTag.Tags.Actions.Delete and the drain_delete resources
                                    // at 16, 32, 48, 64 and 128. The shared
                                    // StormwaterImageResources.Delete collection is appended later
                                    // in addition to these five entries, not in place of them.
                                    return Resources.drain_delete16;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size16x16,
                                ImageTag.Tags.Actions.Delete,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_delete32;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size32x32,
                                ImageTag.Tags.Actions.Delete,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_delete48;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size48x48,
                                ImageTag.Tags.Actions.Delete,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_delete64;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size64x64,
                                ImageTag.Tags.Actions.Delete,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_delete128;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size128x128,
                                ImageTag.Tags.Actions.Delete,
                                new ImageTag("DrainageStructure")
                            }
                        ),

                    // EDIT
                    new (
                            () =>
                                {
                                    // The edit group uses the same five sizes and subject tag,
                                    // tagged with ImageTag.Tags.Actions.Edit, and reads the
                                    // drain_edit resources.
                                    return Resources.drain_edit16;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size16x16,
                                ImageTag.Tags.Actions.Edit,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_edit32;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size32x32,
                                ImageTag.Tags.Actions.Edit,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_edit48;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size48x48,
                                ImageTag.Tags.Actions.Edit,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_edit64;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size64x64,
                                ImageTag.Tags.Actions.Edit,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_edit128;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size128x128,
                                ImageTag.Tags.Actions.Edit,
                                new ImageTag("DrainageStructure")
                            }
                        ),

                    // DRAW tool
                    new (
                            () =>
                                {
                                    // The draw group serves the drawing tool and is tagged with
                                    // ImageTag.Tags.Actions.Draw. Its last entry closes the
                                    // initializer, which leaves the list with 25 local entries: 5
                                    // module entries plus 4 action groups of 5 sizes each.
                                    return Resources.drain_draw16;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size16x16,
                                ImageTag.Tags.Actions.Draw,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_draw32;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size32x32,
                                ImageTag.Tags.Actions.Draw,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_draw48;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size48x48,
                                ImageTag.Tags.Actions.Draw,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_draw64;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size64x64,
                                ImageTag.Tags.Actions.Draw,
                                new ImageTag("DrainageStructure")
                            }
                        ),
                    new (
                            () =>
                                {
                                    return Resources.drain_draw128;
                                },
                            new List<ImageTag>() {
                                ImageTag.Tags.Size128x128,
                                ImageTag.Tags.Actions.Draw,
                                new ImageTag("DrainageStructure")
                            }
                        )
                };

        /// <summary>
        /// C# runs static field initializers before the static constructor body, so _Bag already
        /// holds its 25 entries here and AddRange extends that list rather than a null field. The
        /// static constructor also completes before the first instance is created, so the base
        /// constructor sees the extended list.
        /// </summary>
        static DrainageStructureImageProvider()
        {
            // The shared collections are appended after the local entries, in the order Delete,
            // Help, Map, so they sit at the end of the list. This runs once per type
            // initialization, not once per instance, so creating more providers does not add
            // duplicates.
            _Bag.AddRange(StormwaterImageResources.Delete);
            _Bag.AddRange(StormwaterImageResources.Help);
            _Bag.AddRange(StormwaterImageResources.Map);
        }

        /// <summary>
        /// Takes no arguments; all content comes from the two static fields, which the static
        /// constructor has finished filling before this runs.
        /// </summary>
        public DrainageStructureImageProvider()
            : base(_Bag, _Default)
        {
        }
    }
}
