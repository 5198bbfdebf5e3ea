/*
 * Reads machine details through WMI queries on Win32_BIOS, Win32_DiskDrive and
 * Win32_OperatingSystem into three read-only holders; each also has a constructor that takes the
 * values directly. For disks and the OS, the int passed to the WMI constructors sets how values
 * are kept. Level 1 and up blanks USB and removable disk models and shortens the OS name, level 2
 * also upper-cases OS strings, and only level 0 keeps the boot device. The install date is parsed
 * from the first 14 characters of the WMI date, year through seconds. Properties that WMI leaves
 * null stay empty strings.
 */
using NORROTO;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Management;

namespace Correspondence {
	internal class BiosInfo {
		private string FName = string.Empty;
		private string FCaption = string.Empty;
		private string FSerialNumber = string.Empty;
		private string FSMBIOSBIOSVersion = string.Empty;
		private string FSMBIOSMajorVersion = string.Empty;
		private string FSMBIOSMinorVersion = string.Empty;
		private string FVersion = string.Empty;

		public BiosInfo( int MachineInfoLevel ) {
			ManagementObjectSearcher Searcher = 
				new ManagementObjectSearcher( "SELECT * FROM Win32_BIOS" );
			// Each property is copied only when not null; if WMI returns more than one BIOS
			// instance, the last non-null value wins.
			foreach ( ManagementObject MO in Searcher.Get() )
			{
				if ( MO[ "Name" ] != null ) {
					FName = MO[ "Name" ].ToString();
				}
				if ( MO[ "Caption" ] != null ) {
					FCaption = MO[ "Caption" ].ToString();
				}
				if ( MO[ "SerialNumber" ] != null ) {
					FSerialNumber = MO[ "SerialNumber" ].ToString();
				}
				if ( MO[ "SMBIOSBIOSVersion" ] != null ) {
					FSMBIOSBIOSVersion = MO[ "SMBIOSBIOSVersion" ].ToString();
				}
				if ( MO[ "SMBIOSMajorVersion" ] != null ) {
					FSMBIOSMajorVersion = MO[ "SMBIOSMajorVersion" ].ToString();
				}
				if ( MO[ "SMBIOSMinorVersion" ] != null ) {
					FSMBIOSMinorVersion = MO[ "SMBIOSMinorVersion" ].ToString();
				}
				if ( MO[ "Version" ] != null ) {
					FVersion = MO[ "Version" ].ToString();
				}
			}
		}

		public BiosInfo(
			string AName,
			string ACaption,
			string ASerialNumber,
			string ASMBIOSBIOSVersion,
			string ASMBIOSMajorVersion,
			string ASMBIOSMinorVersion,
			string AVersion ) {

			FName = AName;
			FCaption = ACaption;
			FSerialNumber = ASerialNumber;
			FSMBIOSBIOSVersion = ASMBIOSBIOSVersion;
			FSMBIOSMajorVersion = ASMBIOSMajorVersion;
			FSMBIOSMinorVersion = ASMBIOSMinorVersion;
			FVersion = AVersion;
		}

		public string Name {
			get {
				return FName;
			}
		}

		public string Caption {
			get {
				return FCaption;
			}
		}

		public string SerialNumber {
			get {
				return FSerialNumber;
			}
		}

		public string SMBIOSBIOSVersion {
			get {
				return FSMBIOSBIOSVersion;
			}
		}

		public string SMBIOSMajorVersion {
			get {
				return FSMBIOSMajorVersion;
			}
		}

		public string SMBIOSMinorVersion {
			get {
				return FSMBIOSMinorVersion;
			}
		}

		public string Version {
			get {
				return FVersion;
			}
		}
	}

	internal class DiskDriveInfo {
		private ArrayList FModels = new ArrayList();
		private ArrayList FDeviceIDs = new ArrayList();

		public DiskDriveInfo( int MachineInfoLevel ) {
			ManagementObjectSearcher Searcher = 
				new ManagementObjectSearcher( "SELECT * FROM Win32_DiskDrive" );
			foreach ( ManagementObject MO in Searcher.Get() )
			{
				object OMediaType = MO["MediaType"];
				// Only drives whose MediaType text contains "Fixed" are recorded; other drives add
				// nothing to either list.
				if ( ( OMediaType != null ) && ( OMediaType.ToString().IndexOf( "Fixed" )  >= 0 ) ) {
					// From level 1, a model naming USB or Removable is stored as an empty string,
					// so the drive is still counted in DiskDriveCount.
					if ( MachineInfoLevel >= 1 ) {
						object OModel = MO["Model"];

                        if (OModel != null) {
                            if ((OModel.ToString().IndexOf("USB") == -1) && (OModel.ToString().IndexOf("Removable") == -1))
                                FModels.Add(OModel.ToString());
                            else
                                FModels.Add(string.Empty);
                        }
					} else {
						if ( MO[ "Model" ] != null ) {
							FModels.Add( MO[ "Model" ].ToString() );
						} else {
							FModels.Add( string.Empty );
						}
					}
					if ( MO[ "DeviceID" ] != null ) {
						FDeviceIDs.Add( MO[ "DeviceID" ].ToString() );
					} else {
						FModels.Add( string.Empty );
					}
				}
			}
		}

		public DiskDriveInfo(
			ArrayList AModels,
			ArrayList ADeviceIDs ) {

			FModels.AddRange( AModels );
			FDeviceIDs.AddRange( ADeviceIDs );
		}

		/// <summary>
		/// Drives are counted by the model list.
		/// </summary>
		public int DiskDriveCount {
			get {
				return FModels.Count;
			}
		}

		/// <summary>
		/// index runs from 0 to DiskDriveCount - 1; ArrayList throws ArgumentOutOfRangeException
		/// outside that range.
		/// </summary>
		public string GetModel( int index ) {
			return FModels[ index ].ToString();
		}

		public string GetDeviceId( int index ) {
			return FDeviceIDs[ index ].ToString();
		}
	}

	internal class OperatingSystemInfo {
		private string FBootDevice = string.Empty;
		private string FName = string.Empty;
		private DateTime FInstallDate = DateTime.MinValue;
		private string FRegisteredUser = string.Empty;
		private string FSerialNumber = string.Empty;
		private string FSystemDirectory = string.Empty;
		private string ServicePck = string.Empty;
        private string ShortOSInfo = string.Empty;

		public OperatingSystemInfo( int MachineInfoLevel ) {
			ManagementObjectSearcher Searcher = 
				new ManagementObjectSearcher( "SELECT * FROM Win32_OperatingSystem" );
			foreach ( ManagementObject MO in Searcher.Get() )
			{
				if ( ( MachineInfoLevel < 1 ) && ( MO[ "BootDevice" ] != null ) ) {
					FBootDevice = MO[ "BootDevice" ].ToString();
				}
				if ( MO[ "Name" ] != null ) {
					// Name and NameOriginal start equal; only FName is shortened and upper-cased
					// below, so NameOriginal keeps the raw WMI text.
					FName = ShortOSInfo = MO[ "Name" ].ToString();
                    if (MO["CSDVersion"] != null) {
                        //Service Pack 3 
                        ServicePck = MO["CSDVersion"].ToString();
                    }
				}
				if ( MachineInfoLevel >= 1 ) {
					// Keeps the text before the second "|", so "A|B|C" becomes "A|B"; a name with
					// fewer than two separators is kept whole.
					int FNamep = FName.IndexOf( "|" );
					if ( ( FNamep > -1 ) && ( FNamep + 1 < FName.Length ) ) {
						int FNamep2 = FName.IndexOf( "|", FNamep + 1 );
						if ( FNamep2 > -1 ) {
							FName = FName.Substring( 0, FNamep2 );
						}
					}
				}
				//20070131102635.365625+180 
				FInstallDate = 
					DateTime.ParseExact( 
						MO[ "InstallDate" ].ToString().Substring( 0, 14 ), 
						"yyyyMMddHHmmss", 
						null );
				if ( MO[ "RegisteredUser" ] != null ) {
					FRegisteredUser = MO[ "RegisteredUser" ].ToString();
				}
				if ( MO[ "SerialNumber" ] != null ) {
					FSerialNumber = MO[ "SerialNumber" ].ToString();
				}
				if ( MO[ "SystemDirectory" ] != null ) {
					FSystemDirectory = MO[ "SystemDirectory" ].ToString();
				}
				// Level 2 and above upper-cases the name, serial number and system directory,
				// after the name has been shortened.
				if ( MachineInfoLevel >= 2 ) {
					FName = FName.ToUpper();
					FSerialNumber = FSerialNumber.ToUpper();
					FSystemDirectory = FSystemDirectory.ToUpper();
				}
			}
		}

		/// <summary>
		/// Values are taken as given; ServicePack and NameOriginal are not set here and stay empty
		/// strings.
		/// </summary>
		public OperatingSystemInfo(
			string ABootDevice,
			string AName,
			DateTime AInstallDate,
			string ARegisteredUser,
			string ASerialNumber,
			string ASystemDirectory ) {

			FBootDevice = ABootDevice;
			FName = AName;
			FInstallDate = AInstallDate;
			FRegisteredUser = ARegisteredUser;
			FSerialNumber = ASerialNumber;
			FSystemDirectory = ASystemDirectory;
		}

		public string BootDevice {
			get {
				return FBootDevice;
			}
		}

		public string Name {
			get {
				return FName;
			}
		}

		public string NameOriginal {
			get {
				return ShortOSInfo;
			}
		}

        public string ServicePack {
            get {
                return ServicePck;
            }
        }

        public DateTime InstallDate {
			get {
				return FInstallDate;
			}
		}

		public string RegisteredUser {
			get {
				return FRegisteredUser;
			}
		}

		public string SerialNumber {
			get {
				return FSerialNumber;
			}
		}

		public string SystemDirectory {
			get {
				return FSystemDirectory;
			}
		}
	}
}
