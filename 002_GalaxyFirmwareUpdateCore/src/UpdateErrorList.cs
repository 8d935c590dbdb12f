/*
 * Holds a fixed lookup from integer update status codes to readable message text. Negative keys
 * describe failures, grouped roughly by subject: the UP, LT and SR components, LT parameter
 * saving, firmware package and update file handling, and CRC, flash and version checks. Zero is
 * the initial value. Codes 1 to 7 describe the progress or outcome of an update step, ranging from
 * in progress and successful, through already equal or not required, to stopped before anything
 * was installed.
 */
using System.Collections.Generic;
namespace Galaxy.FirmwareUpdateCore
{
    /// <summary>
    /// Has no access modifier, so it is visible only inside its own assembly; its only member is
    /// the static table, reached through the class name. Entries are written from -96 up to 7, but
    /// a Dictionary does not promise to enumerate in insertion order, so sort the keys if ordered
    /// output is needed.
    /// </summary>
    class UpdateErrorList
    {
		/// <summary>
		/// The collection initializer calls Add for each entry when the class is first used, so a
		/// key written twice would throw a TypeInitializationException on first access. Not every
		/// number in the range is present, for example -80 and anything above 7, so TryGetValue is
		/// the lookup that copes with unknown codes; the indexer throws KeyNotFoundException. Some
		/// texts join two meanings with '/', as for -67, -31 and 5. The field is readonly, yet the
		/// dictionary is mutable, so code in the assembly can add, replace or remove entries at run
		/// time.
		/// </summary>
		public static readonly Dictionary<int, string> errorList = new Dictionary<int, string>{
					{-96,	"The UP is not installed or both bootloader are broken"},
					{-95,	"UP timeout while reading the UP Versions"},
					{-94,	"The APP of the UP is broken" },
					{-93,	"Both bootloader of the UP are broken"},
					{-92,	"The UP Application is broken"},
					{-91,	"The UP Bootloader 1 is broken"},
					{-90,	"The UP Bootloader 2 is broken"},

					{-89,	"Update timeout while checking the updated UP component" },
					{-88,	"Update timeout while preparing"},
					{-87,	"Update timeout while updating UP"},
					{-86,	"Communication error while updating UP"},

					{-85,	"A given UP image is broken - no update" },
					{-84,	"There was no file to burn in LT update" },
					{-83,	"A given LT image is broken - no update"},
					{-82,	"The LT Application is broken"},
					{-81,	"The LT Bootloader 1 is broken"},
					{-79,	"The LT Bootloader 2 is broken"},

					{-78,	"Update timeout while updating LT"},
					{-77,	"Communication error (send) while updating LT"},
					{-76,	"Communication error (receive) while updating LT"},


					{-75,	"The SR bootselector version in the FW package is corrupt"},
					{-74,	"The SR bootloader version in the FW package is corrupt"},
					{-73,	"The application version in the FW package is corrupt"},

					{-72,	"The SR bootselector was not found in the FW package"},
					{-71,	"The SR bootloader was not found in the FW package"},
					{-70,	"The application was not found in the FW package"},

					{-69,	"The Version of the installed SR bootselector is not readable"},
					{-68,	"The Version of the installed SR bootloader is not readable"},
					{-67,	"Error CRC error after writing a SR component / The Version of the installed SR application ist not readable"},

					{-66,	"Error on LT param save: The param save on LT is running"},
					{-65,	"Error on LT param save: The param save module on LT is not init"},
					{-64,	"Error on LT param save: Bank A + B are defect"},
					{-63,	"Error on LT param save: The param save module on LT is in a wrong state"},
					{-62,	"Error on LT param save: The saving is running save is not possible"},
					{-61,	"Error on LT param save: The CRC calculation is running save is not possible"},
					{-60,	"Error on LT param save: The LT param save module is in a unknown state"},
					{-59,	"Error on LT param save: The LT is in read only mode - save is not possible"},
					{-58,	"Error on LT param save: A error occurred while saving bank B"},
					{-57,	"Error on LT param save: A error occurred while saving bank B"},
					{-56,	"Error on LT param save: The LT main state machine is in a wrong state"},
					{-55,	"Error on LT param save: There is no communication with the LT"},

					{-54,	"Error on LT param save: It was not possible the send a message to the LT Task"},
					{-53,	"Error on LT param save: The error is unknown"},

					{-52,	"The given params are invalid"},
					{-51,	"The update has no task"},
					{-50,	"The update file was not written."},
					{-49,	"The update file was not readable."},
					{-48,	"The update is already running. No start possible. Wait until update is finished."},

					{-47,	"The given drive is unknown."},
					{-46,	"The RAM Handle points to a empty buffer. There is no FW to install."},
					{-45,	"The RAM Handle was not available at the start of the Update"},
					{-44,	"At the start the update file was not open"},
					{-43,	"The update file was not there"},

					{-42,	"The Update start file was not written"},
					{-41,	"A installed component has a version error like HW index is not readable."},
					{-40,	"The status of a add component was not read"},
					{-39,	"A additional component update returned error"},

					{-38,	"A additional component update is not running"},
					{-37,	"Something is not right with the Bootloader. Check the installed Bootlaoder version."},
					{-36,	"SR Parameter reset not done"},
					{-35,	"Structural damage on the FW package"},

					{-34,	"No device type set"},

					{-33,	"The FW Package do not support the device (PNU 20)"},
					{-32,	"The written file has not the same size as given from the Header"},
					{-31,	"The file could not be opend for CRC test / The CRC Test went wrong"},
					{-30,	"The writing to the flash file system was not possible"},

					{-29,	"Beim entschlüsseln ist etwas schiefgelaufen."},
					{-28,	"The firmware package was not correct redden from the RAM"},
					{-27,	"The given firmware package filename is not the file name from RAM"},
					{-26,	"The firmware package filename was not extracted from RAM"},

					{-25,	"Firmware package is not in RAM"},

					{-24,	"A error in the default values file"},
					{-23,	"LT params were not saved"},
					{-22,	"LT was not accessible"},
					{-21,	"No matching default values file was found." },
					{-20,	"The device type was not set" },
					{-19,	"The Bootloader was not able to read the bootconfig.config file" },

					{-18,	"A CRC check in RAM was NOK" },
					{-17,	"The bootconfig.config file was not read" },
					{-16,	"The bootconfig.config file was not written" },
					{-15,	"A time out occurred while updating a component." },

					{-14,	"The LT is not readable" },
					{-13,	"The UP is not readable" },
					{-12,	"A problem with the file update." },

					{-11,	"Not enough flash space"},
					{-10,	"A Version was corrupt" },
					{-9,	"The update was not done by the Bootloader" },
					{-8,	"A critical down grade is not allowed." },

					{-7,	"Component was not found in zip file" },
					{-6,	"The firmware package was not found"},
					{-5,	"Wrong signature of a component"},
					{-4,	"The component could not be written"},
					{-3,	"CRC error"},
					{-2,	"Common error"},
					{-1,	"The update is stopped." },
					{0,		"Init value of the error code" },
					{1,		"The update step is in progress" },
					{2,		"The update step was successful" },
					{3,		"Nothing was done because installed component == component to install" },


					{4,		"A component was updated the last time" },
					{5,		"Nothing was done because component is not installed on this device / The installation is not required"},
					{6,		"A component is marked as equal but the update step is not done yet" },

					{7,		"A update was not possible. It was stopped before something was installed. The old FW Package is running." },
				};
    }
}
