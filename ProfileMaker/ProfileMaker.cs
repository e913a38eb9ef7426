/*
 * Creates and selects scan profiles by editing INI-style configuration files under the user's
 * profile folder, using ConfigFile, ConfigSection and ConfigEntry to parse, change and write them.
 * GetEnvironment must succeed first, because it fills the user-profile, temp and pictures paths
 * the other operations read, and each Set or Add method returns RET_ERROR while the user-profile
 * path is null. Each Add method appends a numbered profile section to the menu list file,
 * registers the launch application in a shared USERAPP section (reusing its slot if already
 * listed), builds a per-profile settings file from a template and marks the new profile as
 * selected. Each Set method finds an existing profile by name and points it at the application.
 * The iX500SSM_ variants use another common file, quoted profile names and their own template. The
 * add methods and iX500SSM_SetProfile copy files to .bak first and restore them when a step
 * returns RET_ERROR.
 */
using System;
using System.IO;

namespace ProfileMaker
{
	/// <summary>
	/// フォトスキャン保存先+インテリジェントPDF環境生成クラス
	/// </summary>
	class ProfileMaker
	{
		#region 定数

		/// <summary>設定ファイル格納パス</summary>
		private string configPath = @"\Application Data\PFU\ScanSnap\";

		/// <summary>設定ファイル名(メニュー管理用)</summary>
		private string configFile = @"ConfigList.cfg";

		/// <summary>プロファイル名接頭辞</summary>
		private string prefix = @"PFUSsMon000";

		#endregion

		#region フィールド

		/// <summary>ユーザプロファイルディレクトリ(USERPROFILE)</summary>
		private string userProfile;

		/// <summary>一時フォルダディレクトリ(TEMP)</summary>
		private string tempPath;

		/// <summary>マイピクチャフォルダディレクトリ</summary>
		private string myPics;

		/// <summary>保存先フォルダディレクトリ</summary>
		private string def_save_path;

		/// <summary>関数戻り値</summary>
		private RetCode retCode;

		/// <summary>エラーコード</summary>
		private Error lastError;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ProfileMaker()
		{
			// Leaves the environment-derived paths null, so every Set or Add call fails until
			// GetEnvironment has been called and succeeded.
			init();
		}

		#endregion

		#region メソッド

		/// <summary>
		/// <para>クラスを初期化する。</para>
		/// <para>フィールド変数、retCode等を初期化する。</para>
		/// </summary>
		private void init()
		{
			// Status starts as success. Each public operation resets these again on entry, so a
			// result only describes the most recent call.
			retCode   = RetCode.RET_OK;
			lastError = Error.NONE;

			// Null here is the "not yet loaded" marker that SetProfile, AddProfile and the
			// iX500SSM_ methods test before touching any file.
			userProfile = null;
			tempPath = null;
			myPics = null;
		}

		/// <summary>
		/// <para>環境変数TEMP,USERPROFILEを取得する。</para>
		/// </summary>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode GetEnvironment()
		{
			// Cleared first so a failure from an earlier call does not survive a successful retry.
			retCode   = RetCode.RET_OK;
			lastError = Error.NONE;

			// ユーザープロファイル取得
			DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
			// The pictures folder becomes the default CONFIG_M FOLDER value in both add methods,
			// unless a non-empty save path was supplied through a five-argument overload.
			myPics = di.FullName;

            // Environment.GetEnvironmentVariable returns null for an unset variable. USERPROFILE
            // is the root that configPath and each file name are appended to, and TEMP becomes the
            // FOLDER of the second scan section in new profiles.
            userProfile = System.Environment.GetEnvironmentVariable("USERPROFILE");
			tempPath = System.Environment.GetEnvironmentVariable("TEMP");

			// The fields keep whatever was read even on failure, so callers must check the
			// returned code rather than the getters.
			if ((userProfile == null) || (tempPath == null) || (myPics == null))
			{
				// ERR_GET_ENV is the only error code this method sets. LastError exposes it
				// afterwards.
				lastError = Error.ERR_GET_ENV;
				retCode = RetCode.RET_ERROR;
			}

			return retCode;
		}

		/// <summary>
		/// <para>一時フォルダディレクトリを返す。</para>
		/// </summary>
		/// <returns>
		/// 一時フォルダディレクトリ
		/// </returns>
		public string GetTempPath()
		{
			// Returns null before GetEnvironment has run or when TEMP is unset.
			return tempPath;
		}

		/// <summary>
		/// <para>保存先フォルダ付きで既存のプロファイルを設定する。</para>
		/// </summary>
		/// <param name="profileName">プロファイル名</param>
		/// <param name="appPath">起動アプリケーションのパス</param>
		/// <param name="appName">起動アプリケーションの名前</param>
		/// <param name="appCommand">起動アプリケーションのオプション</param>
		/// <param name="defSavePath">スキャンデータの保存先パス</param>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode SetProfile(string profileName, string appPath, string appName, string appCommand, string defSavePath)
		{
			// Kept on the instance and read only by AddProfile and iX500SSM_AddProfile. init does
			// not clear it, so a path set once applies to later add calls on the same object.
			def_save_path = defSavePath;
			// The four-argument SetProfile does not read def_save_path. The stored value only
			// matters if the caller goes on to add a profile.
			return SetProfile(profileName, appPath, appName, appCommand);
		}

		/// <summary>
		/// <para>既存のプロファイルを設定する。</para>
		/// </summary>
		/// <param name="profileName">プロファイル名</param>
		/// <param name="appPath">起動アプリケーションのパス</param>
		/// <param name="appName">起動アプリケーションの名前</param>
		/// <param name="appCommand">起動アプリケーションのオプション</param>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode SetProfile(string profileName, string appPath, string appName, string appCommand)
		{
			// Reset on entry. Most failing branches end at the shared error exit at the bottom,
			// which sets ERR_SET_PROFILE.
			retCode = RetCode.RET_OK;
			lastError = Error.NONE;

			// Slot number of the launch application in USERAPP. Slot n is written as key suffix n
			// + 100, which is also the SbAppID stored in the profile.
			uint appCount = 0;

			// ユーザプロファイルを取得しているか
			if (userProfile == null)
			{
				// Precondition: GetEnvironment must have produced a user-profile path. No file is
				// opened when it has not.
				retCode = RetCode.RET_ERROR;
				lastError = Error.ERR_SET_PROFILE;
				return retCode;
			}

			int profileIndex = 0;
			ConfigEntry entry;

			// The menu list file is USERPROFILE + configPath + configFile. It lists one section
			// per profile.
			string cfgFullPath = userProfile + configPath + configFile;
			ConfigFile scanSnapMenu = new ConfigFile(cfgFullPath);
			// Any result other than RET_ERROR lets the search go ahead. A parse failure drops
			// through to the error exit at the bottom.
			retCode = scanSnapMenu.Parse();
			if (retCode != RetCode.RET_ERROR)
			{
				bool foundProfile = false;

				// プロファイル名が一致するセクションを探す
				foreach (ConfigSection section in scanSnapMenu.Sections)
				{
					// Matches the profile name against the value of any entry in the section, not
					// a particular key, and stops at the first match within that section.
					foreach (ConfigEntry sectionEntry in section.Entries)
					{
						if (sectionEntry.Value == profileName)
						{
							foundProfile = true;
							break;
						}
					}

					// Counts every section in file order, including sections that are not
					// profiles. The count is taken before the found check so the decrement below
					// can undo it.
					profileIndex++;

					if (foundProfile)
					{
						// Turns the count into the zero-based position of the matching section.
						// For example, a match in the third section gives 0→1→2→3, then 2 after
						// this decrement.
						profileIndex--;

						// 選択中のプロファイルを変更する
						cfgFullPath = userProfile + configPath + "PfuSsMon32.cfg";
						ConfigFile defaultProfile = new ConfigFile(cfgFullPath);
						retCode = defaultProfile.Parse();
						if (retCode != RetCode.RET_ERROR)
						{
							// Writes the zero-based section position from above as the new
							// ConfigIndex, then saves the file only if SetEntry succeeded.
							entry = new ConfigEntry("ConfigIndex", Convert.ToString(profileIndex));
							retCode = defaultProfile.SetEntry("CONFIG_C", entry);
							if (retCode != RetCode.RET_ERROR)
							{
								retCode = defaultProfile.Update();
							}
						}
						// Stops at the first section whose entry matches. A later section with the
						// same name is never considered.
						break;
					}
				}

				// Goes on only if the profile was found and the selection write did not fail. A
				// missing profile leaves retCode at the Parse result but still ends at the error
				// exit.
				if ((retCode != RetCode.RET_ERROR) && foundProfile)
				{
					// Parses the same file again after the ConfigIndex change was saved, so this
					// copy is read from the updated file.
					cfgFullPath = userProfile + configPath + "PfuSsMon32.cfg";
					ConfigFile ssCommon = new ConfigFile(cfgFullPath);
					retCode = ssCommon.Parse();
					if (retCode != RetCode.RET_ERROR)
					{
						// The USERAPP section lists registered applications as numbered
						// AppPath_/AppName_/AppCmmd_ keys plus the AppCnt counter.
						retCode = ssCommon.GetSection("USERAPP", out ConfigSection ssCommonUserApp);
						if (retCode != RetCode.RET_ERROR)
						{
							bool appRegistered = false;

							foreach (ConfigEntry appCfg in ssCommonUserApp.Entries)
							{
								// Compares file names only, so "C:\A\tool.exe" matches a
								// registered "D:\B\tool.exe". Compare this with the exact
								// full-path test in AddProfile.
								if (Path.GetFileName(appCfg.Value) == Path.GetFileName(appPath))
								{
									// The slot comes from the key's suffix after '_'. For example,
									// "AppPath_103" splits into "AppPath" and "103", giving
									// appCount = 3.
									string[] tmp = appCfg.Name.Split('_');
									appCount = Convert.ToUInt32(tmp[1]) - 100;
									appRegistered = true;

									// 登録済みのアプリケーションのパスを更新する
									retCode = ssCommon.GetEntry("USERAPP", appCfg.Name, out entry);
									// Replaces the stored path with the caller's appPath under the
									// same key, so the slot number stays unchanged, and saves the
									// file.
									entry = new ConfigEntry(appCfg.Name, appPath);
									retCode = ssCommon.SetEntry("USERAPP", entry);
									if (retCode != RetCode.RET_ERROR)
									{
										retCode = ssCommon.Update();
									}
									// Only the first matching entry is updated and used for the
									// slot.
									break;
								}
							}

							if (retCode != RetCode.RET_ERROR)
							{
								// For an unregistered application, the next slot is taken from
								// AppCnt and the counter is bumped.
								if (!appRegistered)
								{
									retCode = ssCommon.GetEntry("USERAPP", "AppCnt", out entry);
									if (retCode != RetCode.RET_ERROR)
									{
										// Convert.ToUInt32 throws on a non-numeric AppCnt. If
										// AppCnt is "3", AppCnt becomes "4" and the new keys end
										// in 103.
										appCount = Convert.ToUInt32(entry.Value);

										entry = new ConfigEntry("AppCnt", Convert.ToString(appCount + 1));
										retCode = ssCommon.SetEntry("USERAPP", entry);
										if (retCode != RetCode.RET_ERROR)
										{
											entry = new ConfigEntry("AppPath_" + Convert.ToString(appCount + 100), appPath);
											// The three AppPath_, AppName_ and AppCmmd_ entries
											// share one suffix, and the profile name is stored as
											// the application's display name.
											ssCommon.AddEntry("USERAPP", entry);

											entry = new ConfigEntry("AppName_" + Convert.ToString(appCount + 100), profileName);
											ssCommon.AddEntry("USERAPP", entry);

											entry = new ConfigEntry("AppCmmd_" + Convert.ToString(appCount + 100), appCommand);
											ssCommon.AddEntry("USERAPP", entry);

											// The USERAPP changes reach disk only through this
											// Update.
											retCode = ssCommon.Update();
										}
									}
								}

								if (retCode != RetCode.RET_ERROR)
								{
									// The profile folder name is prefix plus the index, padded to
									// two digits. Index 5 gives "05" and index 12 gives "12". The
									// index is the zero-based section position found above.
									string settingFolder = userProfile + configPath + prefix + Convert.ToString(((profileIndex < 10) ? "0" : "") + profileIndex);
									ConfigFile profileCfg = new ConfigFile(settingFolder + @"\PFUSsMon32.cfg");
									retCode = profileCfg.Parse();
									if (retCode != RetCode.RET_ERROR)
									{
										// Links the profile to the application. Slot 3 is stored
										// as SbAppID "103". The SetEntry result is not checked,
										// but the Update result is.
										profileCfg.SetEntry("CONFIG_M", new ConfigEntry("SbAppID", Convert.ToString(appCount + 100)));
										retCode = profileCfg.Update();
										if (retCode != RetCode.RET_ERROR)
										{
											// This is the method's only success exit. Every other
											// path ends at the error exit below.
											retCode = RetCode.RET_OK;
											return retCode;
										}
									}
								}
							}
						}
					}
				}
			}

			// Reached when the profile was not found, when any step failed, or when the
			// user-profile check passed but a later file step returned RET_ERROR.
			retCode = RetCode.RET_ERROR;
			lastError = Error.ERR_SET_PROFILE;
			return retCode;
		}

		/// <summary>
		/// <para>新規にプロファイル一式を追加する。</para>
		/// </summary>
		/// <param name="profileName">プロファイル名</param>
		/// <param name="appPath">起動アプリケーションのパス</param>
		/// <param name="appName">起動アプリケーションの名前</param>
		/// <param name="appCommand">起動アプリケーションのオプション</param>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode AddProfile(string profileName, string appPath, string appName, string appCommand)
		{
			// Reset on entry. On failures after the user-profile check this method does not assign
			// lastError, so only retCode reports them.
			retCode = RetCode.RET_OK;
			lastError = Error.NONE;

			// Each path stays null until its step is reached. The rollback and backup-deletion
			// code at the end uses null to tell which files and folders this call has touched.
			string profileFullPath  = null;
			string ssCommonFullPath = null;
			string appSettingFolder = null;
			string settingFolder    = null;
			uint appCount = 0;

			// ユーザプロファイルを取得しているか
			if (userProfile == null)
			{
				// Without a user-profile path nothing is touched. The cleanup code below then does
				// nothing because every path is still null.
				retCode = RetCode.RET_ERROR;
				lastError = Error.ERR_ADD_PROFILE;
			}
			else
			{
				int addedProfileIndex = 0;

				// プロファイル数のインクリメント
				profileFullPath = userProfile + configPath + configFile;
				// Backs up the menu list before any change, so the rollback at the end can copy it
				// back.
				File.Copy(profileFullPath, profileFullPath + ".bak");

				ConfigFile addMenu = new ConfigFile(profileFullPath);
				retCode = addMenu.Parse();
				if (retCode != RetCode.RET_ERROR)
				{
					// CONFIG_C COUNT holds the number of profiles, and the new profile takes the
					// next number.
					retCode = addMenu.GetEntry("CONFIG_C", "COUNT", out ConfigEntry entry);
					if (retCode != RetCode.RET_ERROR)
					{
						// For example, COUNT "4" becomes 5. The entry object read from the file is
						// modified and written back with the new value.
						addedProfileIndex = Convert.ToInt32(entry.Value);
						addedProfileIndex++;

						entry.Value = Convert.ToString(addedProfileIndex);
						retCode = addMenu.SetEntry("CONFIG_C", entry);
						if (retCode != RetCode.RET_ERROR)
						{
							// The section name is the prefix followed by the new number padded to
							// two digits, such as "05" for 5.
							string profileSectionName = prefix + ((addedProfileIndex < 10) ? "0" : "") + addedProfileIndex;

							ConfigSection newProfile = new ConfigSection(profileSectionName);

							// The name is stored unquoted here. iX500SSM_AddProfile wraps it in
							// quotes instead.
							entry = new ConfigEntry("NAME", profileName);
							retCode = newProfile.AddEntry(entry);
							if (retCode != RetCode.RET_ERROR)
							{
								// Every profile section names the same settings file. The numbered
								// folder built below tells the profiles apart.
								entry = new ConfigEntry("FNAME", "PFUSsMon32.cfg");
								newProfile.AddEntry(entry);
								retCode = addMenu.AddSection(newProfile);
								if (retCode != RetCode.RET_ERROR)
								{
									// The menu file is written before the other files. If a later
									// step fails, the rollback restores it from the .bak copy.
									retCode = addMenu.Update();
									if (retCode != RetCode.RET_ERROR)
									{
										// 設定ファイル格納用フォルダを取得
										appSettingFolder = userProfile + configPath + @"AppSettings\000" + ((addedProfileIndex < 10) ? "0" : "") + addedProfileIndex;
										// The application-settings folder is created as soon as
										// the menu is saved, and the rollback deletes it on
										// failure.
										Directory.CreateDirectory(appSettingFolder);

										// Only the path is computed here. The folder itself is
										// created after the common file has been written.
										settingFolder = userProfile + configPath + prefix + Convert.ToString(((addedProfileIndex < 10) ? "0" : "") + addedProfileIndex);

										ssCommonFullPath = userProfile + configPath + "PfuSsMon32.cfg";
										// Backs up the common file before parsing, so the CONFIG_C
										// and USERAPP changes below can be undone.
										File.Copy(ssCommonFullPath, ssCommonFullPath + ".bak");

										ConfigFile ssCommon = new ConfigFile(ssCommonFullPath);
										retCode = ssCommon.Parse();
										if (retCode != RetCode.RET_ERROR)
										{
											retCode = ssCommon.GetSection("USERAPP", out ConfigSection ssCommonUserApp);
											if (retCode != RetCode.RET_ERROR)
											{
												bool appRegistered = false;

												foreach (ConfigEntry appCfg in ssCommonUserApp.Entries)
												{
													// An exact match on the full stored value. A
													// different folder for the same executable counts as
													// a new application.
													if (appCfg.Value == appPath)
													{
														string[] tmp = appCfg.Name.Split('_');
														// Same suffix rule as SetProfile. For example,
														// "AppPath_107" gives slot 7.
														appCount = Convert.ToUInt32(tmp[1]) - 100;
														appRegistered = true;
														break;
													}
												}

												// Each later CONFIG_C write runs only if the
												// previous one succeeded. ConfigIndex and
												// AppSettingPos both take the new profile number.
												retCode = ssCommon.SetEntry("CONFIG_C", new ConfigEntry("ConfigIndex", Convert.ToString(addedProfileIndex)));
												if (retCode != RetCode.RET_ERROR)
												{
													retCode = ssCommon.SetEntry("CONFIG_C", new ConfigEntry("ScanSnapMenu", "0"));
												}
												if (retCode != RetCode.RET_ERROR)
												{
													retCode = ssCommon.SetEntry("CONFIG_C", new ConfigEntry("EScanMsg", "1"));
												}
												if (retCode != RetCode.RET_ERROR)
												{
													retCode = ssCommon.SetEntry("CONFIG_C", new ConfigEntry("AppSettingPos", Convert.ToString(addedProfileIndex)));
												}
												if (retCode != RetCode.RET_ERROR)
												{
													// AppCnt is read even for an already registered
													// application, so a missing AppCnt fails the call in
													// both cases.
													retCode = ssCommon.GetEntry("USERAPP", "AppCnt", out entry);
												}

												if (retCode != RetCode.RET_ERROR)
												{
													if (!appRegistered)
													{
														// The new slot equals the current AppCnt. For
														// example, AppCnt 2 gives slot 2, keys with suffix
														// 102, and AppCnt 3.
														appCount = Convert.ToUInt32(entry.Value);

														entry = new ConfigEntry("AppCnt", Convert.ToString(appCount + 1));
														retCode = ssCommon.SetEntry("USERAPP", entry);
														if (retCode != RetCode.RET_ERROR)
														{
															entry = new ConfigEntry("AppPath_" + Convert.ToString(appCount + 100), appPath);
															ssCommon.AddEntry("USERAPP", entry);

															entry = new ConfigEntry("AppName_" + Convert.ToString(appCount + 100), profileName);
															ssCommon.AddEntry("USERAPP", entry);

															entry = new ConfigEntry("AppCmmd_" + Convert.ToString(appCount + 100), appCommand);
															ssCommon.AddEntry("USERAPP", entry);
														}
													}

													// One Update writes both the CONFIG_C selection
													// changes and any new USERAPP keys.
													if (retCode != RetCode.RET_ERROR)
													{
														retCode = ssCommon.Update();
														if (retCode != RetCode.RET_ERROR)
														{
															// The numbered profile folder is created only after
															// every shared file has been saved.
															Directory.CreateDirectory(settingFolder);

															// 新規のPFUSsMon32.cfgを作成する
															ConfigFile newSs = createTemplate(settingFolder + @"\PFUSsMon32.cfg");
															// Replaces the template's placeholder values.
															// SbAppID uses slot + 100, the same number used for
															// the USERAPP keys.
															newSs.SetEntry("CONFIG_C", new ConfigEntry("DESCRIPTION", profileName));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("SbAppID", Convert.ToString(appCount + 100)));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("AppSettingFolder", appSettingFolder));

															// FOLDER defaults to the pictures folder and is
															// overwritten just below when a non-empty save path
															// was stored.
															newSs.SetEntry("CONFIG_M", new ConfigEntry("FOLDER", myPics));
															// The CONFIG_B scan output goes to the TEMP folder
															// read by GetEnvironment.
															newSs.SetEntry("CONFIG_B", new ConfigEntry("FOLDER", tempPath));

															if (def_save_path != null && def_save_path.Length > 0)
															{
																// Set after the default, so this overwrites it. An
																// empty string or null keeps the pictures folder.
																newSs.SetEntry("CONFIG_M", new ConfigEntry("FOLDER", def_save_path));
															}

															// Fixed values replace the template's placeholders
															// for Format, ColMode and FormatCol, and restate
															// others.
															newSs.SetEntry("CONFIG_M", new ConfigEntry("Format", "0"));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("ColMode", "0"));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("FormatCol", "0"));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("Reso", "150"));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("Searchable", "0"));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("OcrPage", "0"));
															newSs.SetEntry("CONFIG_M", new ConfigEntry("ScanBtnSet", "0"));

															// The new settings file exists on disk only after
															// this Update, and its result decides the method's
															// outcome.
															retCode = newSs.Update();
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Rollback runs only on RET_ERROR. An exception thrown earlier leaves this method
			// before reaching it.
			if (retCode == RetCode.RET_ERROR)
			{
				if (profileFullPath != null)
				{
					// Overwrites the menu list with its backup, undoing the COUNT increment and
					// the new section.
					File.Copy(profileFullPath + ".bak", profileFullPath, true);
				}

				if (ssCommonFullPath != null)
				{
					// The common file is restored only if its backup was made, which the non-null
					// path shows.
					File.Copy(ssCommonFullPath + ".bak", ssCommonFullPath, true);
				}

				// Deletes the created folders with their contents, so a failed add leaves no
				// numbered folders behind.
				if (appSettingFolder != null && Directory.Exists(appSettingFolder))
				{
					Directory.Delete(appSettingFolder, true);
				}

				if (settingFolder != null && Directory.Exists(settingFolder))
				{
					Directory.Delete(settingFolder, true);
				}
			}

			// バックアップ用のファイルが残っていたら削除
			if (profileFullPath != null)
			{
				// Backups are deleted after both success and failure, once the restore above has
				// used them.
				File.Delete(profileFullPath + ".bak");
			}

			if (ssCommonFullPath != null)
			{
				File.Delete(ssCommonFullPath + ".bak");
			}

			// Returns RET_OK only if every checked step succeeded.
			return retCode;
		}

		/// <summary>
		/// <para>プロファイル生成情報の設定ファイルのテンプレート作成する</para>
		/// <para>Values属性は、再設定する必要がある。</para>
		/// </summary>
		/// <param name="path">設定ファイルのパス</param>
		/// <returns>設定ファイルのテンプレート</returns>
		private ConfigFile createTemplate(string path)
		{
			ConfigFile cfg = new ConfigFile(path);

			// [CONFIG_C]
			cfg.AddSection(new ConfigSection("CONFIG_C"));
			// The template uses placeholder strings: "Value", "Value1" and "Value2" mark entries
			// that callers must overwrite with SetEntry before saving.
			cfg.AddEntry("CONFIG_C", new ConfigEntry("DESCRIPTION", "Value"));
			cfg.AddEntry("CONFIG_C", new ConfigEntry("CfgID", "0"));

			// [CONFIG_M]
			cfg.AddSection(new ConfigSection("CONFIG_M"));
			// The remaining CONFIG_M entries are fixed defaults. AddProfile overwrites a few of
			// them after building the template.
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PROC", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SIZE", "99"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("AppSettingFolder", "Value"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SbAppID", "Value"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("RenameAfterScan", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("NonViewer", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Format", "Value"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PaperSize", "32769"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Reso", "150"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Qtbl", "67"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("QuickStart", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("DocMode", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("BlnkSkip", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FaceUp", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Continue", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("DirCorrection", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("BlnkSplit", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageCntSplit", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SplitPageCnt", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SavePassword2", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Passwd2", "\"\""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Password2", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Deskew", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PDFFormat", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("ScanBtnSet", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzH", "85"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzV", "11"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzMagH", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzMagV", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzUnit", "2"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzAutoLength", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Zoom2", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("ColMode", "Value"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FormatCol", "Value"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FormatBin", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MMR2_MONO_P2", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("BestBPP_LEVEL", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TypFN", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FNHed", "untitled"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FNdgt", "3"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("UseGray", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Searchable", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("OCRLanguage", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("DigitalSign", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TimeStamp", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MixSize", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("CertID", ""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("CertIDLength", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SaveTSPassword", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TSPUserID", ""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TSPassword", ""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("HideLoginDialog", "0"));
			// AddProfile replaces this placeholder with the pictures folder or the stored save
			// path.
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FOLDER", "Value1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("OcrPage", "0"));

			// [CONFIG_B]
			cfg.AddSection(new ConfigSection("CONFIG_B"));
			// AddProfile replaces the FOLDER placeholder in this section with the TEMP folder.
			cfg.AddEntry("CONFIG_B", new ConfigEntry("PageID", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("FOLDER", "Value2"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("NonViewer", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("Format", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("PaperSize", "53"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("Reso", "300"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("Qtbl", "95"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("QuickStart", "1"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("SbAppID", "4"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("DocMode", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("BlnkSkip", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("Zoom2", "1"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("ColMode", "1"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("FormatCol", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("FormatBin", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("MMR2_MONO_P2", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("BestBPP_LEVEL", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("TypFN", "1"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("FNHed", ""));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("FNdgt", "3"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("FaceUp", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("Continue", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("ScanBtnSet", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("DirCorrection", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("BlnkSplit", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("PageCntSplit", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("SplitPageCnt", "1"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("UseGray", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("Searchable", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("DigitalSign", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("TimeStamp", "0"));
			cfg.AddEntry("CONFIG_B", new ConfigEntry("MixSize", "0"));

			// [CONFIG_A]
			cfg.AddSection(new ConfigSection("CONFIG_A"));
			// Sections are written in the order they were added: CONFIG_C, CONFIG_M, CONFIG_B,
			// then CONFIG_A.
			cfg.AddEntry("CONFIG_A", new ConfigEntry("RenameAfterScan", "0"));

			// The template exists only in memory until the caller runs Update on it.
			return cfg;
		}

		/// <summary>
		/// <para>保存先フォルダ付きで既存のiX500SSMのプロファイルを設定する。</para>
		/// </summary>
		/// <param name="profileName">プロファイル名</param>
		/// <param name="appPath">起動アプリケーションのパス</param>
		/// <param name="appName">起動アプリケーションの名前</param>
		/// <param name="appCommand">起動アプリケーションのオプション</param>
		/// <param name="defSavePath">スキャンデータの保存先パス</param>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode iX500SSM_SetProfile(string profileName, string appPath, string appName, string appCommand, string defSavePath)
		{
			// Same pattern as SetProfile: the save path is kept for later add calls and is not
			// read by the four-argument method.
			def_save_path = defSavePath;
			return iX500SSM_SetProfile(profileName, appPath, appName, appCommand);
		}

		/// <summary>
		/// <para>既存のiX500SSMのプロファイルを設定する。</para>
		/// </summary>
		/// <param name="profileName">プロファイル名</param>
		/// <param name="appPath">起動アプリケーションのパス</param>
		/// <param name="appName">起動アプリケーションの名前</param>
		/// <param name="appCommand">起動アプリケーションのオプション</param>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode iX500SSM_SetProfile(string profileName, string appPath, string appName, string appCommand)
		{
            // Reset on entry. A missing profile is turned into ERR_SET_PROFILE only at the very
            // end, after cleanup.
            retCode = RetCode.RET_OK;
            lastError = Error.NONE;

			// Decides the final result: if it stays false, the method returns RET_ERROR whatever
			// retCode holds.
			bool foundProfile = false;

			uint appCount = 0;
			// These paths stay null until their backups exist, and the cleanup code uses that to
			// decide what to restore and delete.
			string ssCommonPath = null;
			string menuFullPath = null;
			string backupCfg = null;
			string defaultProfileCfg = null;

			// ユーザプロファイルを取得しているか
			if (userProfile == null)
			{
				// With no user-profile path, the method returns before any backup is made, so no
				// cleanup is needed.
				retCode = RetCode.RET_ERROR;
				lastError = Error.ERR_SET_PROFILE;
				return retCode;
			}

			int addedProfileIndex = 0;

			// The same menu list file that AddProfile and iX500SSM_AddProfile extend.
			menuFullPath = userProfile + configPath + configFile;

			ConfigFile scanSnapMenu = new ConfigFile(menuFullPath);
			retCode = scanSnapMenu.Parse();
			if (retCode != RetCode.RET_ERROR)
			{
				string profileSectionName = string.Empty;
				// COUNT bounds the search. Profile sections are numbered from 1 to COUNT.
				retCode = scanSnapMenu.GetEntry("CONFIG_C", "COUNT", out ConfigEntry entry);
				if (retCode != RetCode.RET_ERROR)
				{
					int numProfile = Convert.ToInt32(entry.Value);
					// Sections are looked up by name, not by position in the file, unlike
					// SetProfile's section walk.
					for (int i = 1; i <= numProfile; i++)
					{
						// Tracks i, so after a match it holds the one-based profile number. With
						// COUNT 3 and a match in the second section, it ends as 2.
						addedProfileIndex++;

						profileSectionName = prefix + ((i < 10) ? "0" : "") + i;
						retCode = scanSnapMenu.GetEntry(profileSectionName, "NAME", out entry);
						// A missing section or NAME key stops the search and fails the whole call.
						if (retCode == RetCode.RET_ERROR)
						{
							break;
						}

						// The stored NAME carries surrounding quotes, so profile "Scan" only
						// matches a stored value "\"Scan\"". This matches what iX500SSM_AddProfile
						// writes.
						if (entry.Value == "\"" + profileName + "\"")
						{
							foundProfile = true;
							break;
						}
					}

					if (retCode != RetCode.RET_ERROR)
					{
						if (foundProfile)
						{
							// This variant keeps its USERAPP and CONFIG_C data in SsCommon.cfg
							// rather than the file SetProfile uses.
							ssCommonPath = userProfile + configPath + "SsCommon.cfg";
							backupCfg = ssCommonPath + ".bak";

							// BackUPファイル作成 -> 後で残っていたら削除する
							File.Copy(ssCommonPath, backupCfg);

							// The backup already exists here, so a parse failure lets the cleanup
							// code restore it.
							ConfigFile ssCommon = new ConfigFile(ssCommonPath);
							retCode = ssCommon.Parse();
							if (retCode != RetCode.RET_ERROR)
							{
								retCode = ssCommon.GetSection("USERAPP", out ConfigSection ssCommonUserApp);
								if (retCode != RetCode.RET_ERROR)
								{
									bool appRegistered = false;

									foreach (ConfigEntry appCfg in ssCommonUserApp.Entries)
									{
										// Exact full-path match, as in AddProfile. The registered
										// path is not rewritten when it matches.
										if (appCfg.Value == appPath)
										{
											string[] tmp = appCfg.Name.Split('_');
											// 0x64 is 100, the same offset as in the other
											// methods. For example, "AppPath_104" gives slot 4.
											appCount = Convert.ToUInt32(tmp[1]) - 0x64;
											appRegistered = true;

											break;
										}
									}

									if (!appRegistered)
									{
										// SsCommon.cfgの[USERAPP]にアプリケーションを追加する

										ConfigEntry entry_appcount = new ConfigEntry("AppCnt", Convert.ToString(appCount));
										// The out parameter replaces the entry created just above,
										// and the slot comes from the stored AppCnt.
										retCode = ssCommon.GetEntry("USERAPP", "AppCnt", out entry_appcount);
										if (retCode == RetCode.RET_ERROR)
										{
											goto CLEANUP;
										}

										// For example, AppCnt "4" gives slot 4, AppCnt "5" and
										// keys with suffix 104.
										appCount = Convert.ToUInt32(entry_appcount.Value);

										entry_appcount = new ConfigEntry("AppCnt", Convert.ToString(appCount + 1));
										retCode = ssCommon.SetEntry("USERAPP", entry_appcount);
										if (retCode == RetCode.RET_ERROR)
										{
											goto CLEANUP;
										}

										ConfigEntry entry_appPath = new ConfigEntry("AppPath_" + Convert.ToString(appCount + 100), appPath);
										ssCommon.AddEntry("USERAPP", entry_appPath);

										ConfigEntry entry_appName = new ConfigEntry("AppName_" + Convert.ToString(appCount + 100), profileName);
										ssCommon.AddEntry("USERAPP", entry_appName);

										ConfigEntry entry_appCommand = new ConfigEntry("AppCmmd_" + Convert.ToString(appCount + 100), appCommand);
										ssCommon.AddEntry("USERAPP", entry_appCommand);

										// Besides path, name and command, this variant also writes
										// a key built from appName and two support flags, all with
										// the same suffix.
										ConfigEntry entry_appKey = new ConfigEntry("AppKey_" + Convert.ToString(appCount + 100), ("PfuSs_" + appName));
										ssCommon.AddEntry("USERAPP", entry_appKey);

										entry_appKey = new ConfigEntry("AppSupportPDF_" + Convert.ToString(appCount + 100), "1");
										ssCommon.AddEntry("USERAPP", entry_appKey);

										entry_appKey = new ConfigEntry("AppSupportJPEG_" + Convert.ToString(appCount + 100), "0");
										ssCommon.AddEntry("USERAPP", entry_appKey);

										// A failed write jumps to cleanup, which copies
										// SsCommon.cfg back from its backup.
										retCode = ssCommon.Update();
										if (retCode == RetCode.RET_ERROR)
										{
											goto CLEANUP;
										}
									}

									// Uses the one-based number from the search, padded to two
									// digits, to find the existing profile's folder.
									string settingFolder = userProfile + configPath + prefix + Convert.ToString(((addedProfileIndex < 10) ? "0" : "") + addedProfileIndex);
									ConfigFile profileCfg = new ConfigFile(settingFolder + @"\PFUSsMon32.cfg");
									retCode = profileCfg.Parse();
									if (retCode != RetCode.RET_ERROR)
									{
										// Points the existing profile at the application slot.
										// Slot 4 is written as "104".
										profileCfg.SetEntry("CONFIG_M", new ConfigEntry("SbAppID", Convert.ToString(appCount + 100)));
										retCode = profileCfg.Update();
										if (retCode != RetCode.RET_ERROR)
										{
											// SetDefaultProfileListBoxSel
											defaultProfileCfg = userProfile + configPath + @"\PFUSsMon32.cfg";

											// Backs up the selection file before the ConfigIndex
											// change, and the path becomes non-null so cleanup
											// restores and deletes it.
											File.Copy(defaultProfileCfg, defaultProfileCfg + ".bak");

											ConfigFile defaultProfile = new ConfigFile(defaultProfileCfg);
											retCode = defaultProfile.Parse();
											if (retCode != RetCode.RET_ERROR)
											{
												// Selects the matched profile by its one-based
												// number. Only the Update result is checked.
												defaultProfile.SetEntry("CONFIG_C", new ConfigEntry("ConfigIndex", Convert.ToString(addedProfileIndex)));
												defaultProfile.SetEntry("CONFIG_C", new ConfigEntry("ScanSnapMenu", "0"));
												defaultProfile.SetEntry("CONFIG_C", new ConfigEntry("QuickMenuMode", "1"));
												retCode = defaultProfile.Update();
											}
										}
									}
								}
							}
						}
					}
				}
			}

		// Reached by normal fall-through and by every goto after a failed write or read.
		CLEANUP:

			if (retCode == RetCode.RET_ERROR)
			{
				// Restores SsCommon.cfg only when its backup was taken, that is, only when the
				// profile was found.
				if (ssCommonPath != null && backupCfg != null)
				{
					File.Copy(backupCfg, ssCommonPath, true);
				}

				if (defaultProfileCfg != null)
				{
					File.Copy(defaultProfileCfg + ".bak", defaultProfileCfg, true);
				}
			}

			// バックアップ用のファイルが残っていたら削除
			if (backupCfg != null)
			{
				// Backups are removed whatever the outcome, after any restore has used them.
				File.Delete(backupCfg);
			}

			if (defaultProfileCfg != null)
			{
				File.Delete(defaultProfileCfg + ".bak");
			}

			if (!foundProfile)
			{
				// If the name was not found, no file was changed, yet the method still reports
				// failure with ERR_SET_PROFILE.
				retCode = RetCode.RET_ERROR;
				lastError = Error.ERR_SET_PROFILE;
			}

			return retCode;
		}

		/// <summary>
		/// <para>新規にiX500SSMのプロファイル一式を追加する。</para>
		/// </summary>
		/// <param name="profileName">プロファイル名</param>
		/// <param name="appPath">起動アプリケーションのパス</param>
		/// <param name="appName">起動アプリケーションの名前</param>
		/// <param name="appCommand">起動アプリケーションのオプション</param>
		/// <returns>
		/// RET_OK    : 処理終了(正常終了)
		/// RET_ERROR : 処理済み(異常終了)
		/// </returns>
		public RetCode iX500SSM_AddProfile(string profileName, string appPath, string appName, string appCommand)
		{
            retCode = RetCode.RET_OK;
            lastError = Error.NONE;

			string profileFullPath  = null;
			string backupMenu       = null;
			string settingFullPath  = null;
			string appSettingFolder = null;
			string settingFolder    = null;
			string defaultProfileCfg    = null;
			uint appCount  = 0;
			int addedProfileIndex    = 0;

			// ユーザプロファイルを取得しているか
			if (userProfile == null)
			{
				// Only this early failure sets ERR_ADD_PROFILE. Later failures report through
				// retCode alone.
				retCode = RetCode.RET_ERROR;
				lastError = Error.ERR_ADD_PROFILE;
			}
			else
			{
				// プロファイル数のインクリメント
				profileFullPath = userProfile + configPath + configFile;

				// The section name is built below from the incremented COUNT.
				string profileSectionName = string.Empty;
				backupMenu = profileFullPath + ".bak";
				// The menu backup is made before parsing, and the cleanup code restores it on
				// RET_ERROR.
				File.Copy(profileFullPath, backupMenu);

				ConfigFile addMenu = new ConfigFile(profileFullPath);
				retCode = addMenu.Parse();
				if (retCode != RetCode.RET_ERROR)
				{
					retCode = addMenu.GetEntry("CONFIG_C", "COUNT", out ConfigEntry cntEntry);
					if (retCode != RetCode.RET_ERROR)
					{
						// For example, COUNT "2" becomes 3, so the new section ends in "03".
						addedProfileIndex = Convert.ToInt32(cntEntry.Value);
						addedProfileIndex++;

						cntEntry.Value = Convert.ToString(addedProfileIndex);
						retCode = addMenu.SetEntry("CONFIG_C", cntEntry);
						if (retCode != RetCode.RET_ERROR)
						{
							profileSectionName = prefix + ((addedProfileIndex < 10)? "0" : "" ) + addedProfileIndex;

							ConfigSection newProfile = new ConfigSection(profileSectionName);

							// NAME is quoted so that iX500SSM_SetProfile's quoted comparison finds
							// this profile later.
							cntEntry = new ConfigEntry("NAME", "\"" + profileName + "\"" );
							retCode = newProfile.AddEntry(cntEntry);
							if (retCode != RetCode.RET_ERROR)
							{
								// The section names both a versioned settings file and the plain
								// one. Only the plain file is generated by this method.
								cntEntry = new ConfigEntry("FNAME_V200", "PFUSsMon32_V200.cfg");
								retCode = newProfile.AddEntry(cntEntry);
								if (retCode != RetCode.RET_ERROR)
								{
									cntEntry = new ConfigEntry("FNAME", "PFUSsMon32.cfg");
									if (retCode != RetCode.RET_ERROR)
									{
										newProfile.AddEntry(cntEntry);
										// The new section is added after its entries, then the
										// menu is saved with the higher COUNT.
										retCode = addMenu.AddSection(newProfile);
										if (retCode != RetCode.RET_ERROR)
										{
											retCode = addMenu.Update();
											if (retCode != RetCode.RET_ERROR)
											{
												// 設定ファイル格納用フォルダを取得
												string profilesFolder = userProfile + configPath;
												// The AppSettings folder number uses the same
												// two-digit padding as the profile folder.
												appSettingFolder = profilesFolder + @"AppSettings\000" + ((addedProfileIndex < 10) ? "0" : "") + addedProfileIndex;
												Directory.CreateDirectory(appSettingFolder);

												settingFolder        = profilesFolder + prefix + Convert.ToString(((addedProfileIndex < 10)? "0" : "") + addedProfileIndex);

												// The same common file as iX500SSM_SetProfile. Its
												// backup is made before parsing, so cleanup can
												// restore it.
												settingFullPath = userProfile + configPath + "SsCommon.cfg";

												File.Copy(settingFullPath, settingFullPath + ".bak");

												ConfigFile ssCommon = new ConfigFile(settingFullPath);
												retCode = ssCommon.Parse();

												if (retCode != RetCode.RET_ERROR)
												{
													retCode = ssCommon.GetSection("USERAPP", out ConfigSection ssCommonUserApp);
													if (retCode != RetCode.RET_ERROR)
													{
														bool appRegistered = false;

														foreach (ConfigEntry appCfg in ssCommonUserApp.Entries)
														{
															// Exact full-path match, and the slot comes from the
															// key suffix minus 0x64 (100).
															if (appCfg.Value == appPath)
															{
																string[] tmp = appCfg.Name.Split('_');
																appCount = Convert.ToUInt32(tmp[1]) - 0x64;
																appRegistered = true;
																break;
															}
														}

														if (!appRegistered)
														{
															// The out parameter below replaces this placeholder
															// entry.
															ConfigEntry entry_appcount = new ConfigEntry("AppCnt", Convert.ToString(appCount));
															retCode = ssCommon.GetEntry("USERAPP", "AppCnt", out entry_appcount);
															if (retCode == RetCode.RET_ERROR)
															{
																goto CLEANUP;
															}

															// The stored AppCnt becomes the new slot number, and
															// AppCnt is saved as that number plus one.
															appCount = Convert.ToUInt32(entry_appcount.Value);

															entry_appcount = new ConfigEntry("AppCnt", Convert.ToString(appCount + 1));
															retCode = ssCommon.SetEntry("USERAPP", entry_appcount);
															if (retCode == RetCode.RET_ERROR)
															{
																goto CLEANUP;
															}

															ConfigEntry entry_appPath = new ConfigEntry("AppPath_" + Convert.ToString(appCount + 100), appPath);
															ssCommon.AddEntry("USERAPP", entry_appPath);

															ConfigEntry entry_appName = new ConfigEntry("AppName_" + Convert.ToString(appCount + 100), profileName);
															ssCommon.AddEntry("USERAPP", entry_appName);

															ConfigEntry entry_appCommand = new ConfigEntry("AppCmmd_" + Convert.ToString(appCount + 100), appCommand);
															ssCommon.AddEntry("USERAPP", entry_appCommand);

															// Same extra application keys as
															// iX500SSM_SetProfile, all sharing the suffix slot +
															// 100.
															ConfigEntry entry_appKey = new ConfigEntry("AppKey_" + Convert.ToString(appCount + 100), ("PfuSs_" + appName));
															ssCommon.AddEntry("USERAPP", entry_appKey);

															entry_appKey = new ConfigEntry("AppSupportPDF_" + Convert.ToString(appCount + 100), "1");
															ssCommon.AddEntry("USERAPP", entry_appKey);

															entry_appKey = new ConfigEntry("AppSupportJPEG_" + Convert.ToString(appCount + 100), "0");
															ssCommon.AddEntry("USERAPP", entry_appKey);

															// The USERAPP changes are saved before AppSettingPos
															// is touched, so a later failure still relies on the
															// backup.
															retCode = ssCommon.Update();
															if (retCode == RetCode.RET_ERROR)
															{
																goto CLEANUP;
															}

															// AppSettingPosは[CONFIG_C]にAppSettingPosキーが記録されているディレクトリの次(+1)とする
															string appSettingPos = string.Empty;
															// Starts at 0. The stored value replaces it below.
															int intAppSettingPos = 0;
															// Only checks that CONFIG_C exists. A missing
															// section jumps to cleanup.
															retCode = ssCommon.GetSection("CONFIG_C", out ConfigSection ssCommonSession);
															if (retCode == RetCode.RET_ERROR)
															{
																goto CLEANUP;
															}

															ConfigEntry entry_appSettingPos = new ConfigEntry("AppSettingPos", appSettingPos);
															ssCommon.GetEntry("CONFIG_C", "AppSettingPos", out entry_appSettingPos);

															// For example, a stored AppSettingPos of "4" becomes
															// 5. This update happens only for a newly registered
															// application.
															intAppSettingPos = Convert.ToInt32(entry_appSettingPos.Value) + 1;

															// The new position is saved by a second Update of
															// the common file.
															ssCommon.SetEntry("CONFIG_C", new ConfigEntry("AppSettingPos", Convert.ToString(intAppSettingPos)));
															retCode = ssCommon.Update();
															if (RetCode.RET_ERROR == retCode)
															{
																goto CLEANUP;
															}
														}

														// Create new directory profile for iX500SSM profile setting
														Directory.CreateDirectory(settingFolder);

														// Create new PfuSsMon32.cfg
														ConfigFile newSs = iX500SSM_createTemplate(settingFolder + @"\PFUSsMon32.cfg");
														// DESCRIPTION is quoted like the menu NAME entry.
														newSs.SetEntry("CONFIG_C", new ConfigEntry("DESCRIPTION", "\"" + profileName + "\""));
														// SbAppID is slot + 100, the suffix used for the
														// USERAPP keys.
														newSs.SetEntry("CONFIG_M", new ConfigEntry("SbAppID", Convert.ToString(appCount + 100)));
														newSs.SetEntry("CONFIG_M", new ConfigEntry("AppSettingFolder", appSettingFolder));

														// CONFIG_M defaults to the pictures folder, and
														// CONFIG_CARD to the TEMP folder.
														newSs.SetEntry("CONFIG_M", new ConfigEntry("FOLDER", myPics));
														newSs.SetEntry("CONFIG_CARD", new ConfigEntry("FOLDER", tempPath));

														if (def_save_path != null && def_save_path.Length > 0)
														{
															// Overrides the pictures-folder default only when a
															// non-empty save path was stored by a five-argument
															// overload.
															newSs.SetEntry("CONFIG_M", new ConfigEntry("FOLDER", def_save_path));
														}

														// Each fixed value is written to both scan sections
														// so they agree.
														newSs.SetEntry("CONFIG_M", new ConfigEntry("Format", "0"));
														newSs.SetEntry("CONFIG_CARD", new ConfigEntry("Format", "0"));
														newSs.SetEntry("CONFIG_M", new ConfigEntry("ColMode", "0"));
														newSs.SetEntry("CONFIG_CARD", new ConfigEntry("ColMode", "0"));
														newSs.SetEntry("CONFIG_M", new ConfigEntry("Reso", "150"));
														newSs.SetEntry("CONFIG_CARD", new ConfigEntry("Reso", "150"));
														newSs.SetEntry("CONFIG_M", new ConfigEntry("ScanBtnSet", "0"));
														newSs.SetEntry("CONFIG_CARD", new ConfigEntry("ScanBtnSet", "0"));

														// The selection file is changed only after the new
														// settings file has been written.
														retCode = newSs.Update();
														if (retCode != RetCode.RET_ERROR)
														{
															// SetDefaultProfileListBoxSel
															defaultProfileCfg = userProfile + configPath + @"\PFUSsMon32.cfg";

															// Backs up the selection file before changing it,
															// and a later failure restores it from this copy.
															File.Copy(defaultProfileCfg, defaultProfileCfg + ".bak");

															ConfigFile defaultProfile = new ConfigFile(defaultProfileCfg);
															retCode = defaultProfile.Parse();
															if (retCode != RetCode.RET_ERROR)
															{
																// Selects the new profile by its one-based number,
																// the incremented COUNT.
																defaultProfile.SetEntry("CONFIG_C", new ConfigEntry("ConfigIndex", Convert.ToString(addedProfileIndex)));
																defaultProfile.SetEntry("CONFIG_C", new ConfigEntry("ScanSnapMenu", "0"));
																defaultProfile.SetEntry("CONFIG_C", new ConfigEntry("QuickMenuMode", "1"));
																retCode = defaultProfile.Update();
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

		// Reached by fall-through and by each goto from the USERAPP and AppSettingPos steps.
		CLEANUP:

			if (retCode == RetCode.RET_ERROR)
			{
				// Restores each file whose path was set, meaning its backup was made before the
				// failure.
				if (profileFullPath != null)
				{
					File.Copy(profileFullPath + ".bak", profileFullPath, true);
				}

				if (settingFullPath != null)
				{
					File.Copy(settingFullPath + ".bak", settingFullPath, true);
				}

				if (defaultProfileCfg != null)
				{
					File.Copy(defaultProfileCfg + ".bak", defaultProfileCfg, true);
				}

				// Deletes any folders this call created, removing their contents too.
				if (appSettingFolder != null && Directory.Exists(appSettingFolder))
				{
					Directory.Delete(appSettingFolder, true);
				}

				if (settingFolder != null && Directory.Exists(settingFolder))
				{
					Directory.Delete(settingFolder, true);
				}
			}

			// Backup files are deleted on both success and failure.
			if (profileFullPath != null)
			{
				File.Delete(profileFullPath + ".bak");
			}

			if (settingFullPath != null)
			{
				File.Delete(settingFullPath + ".bak");
			}

			if (defaultProfileCfg != null)
			{
				File.Delete(defaultProfileCfg + ".bak");
			}

			// RET_OK only if every checked step after the user-profile check succeeded.
			return retCode;
		}

		/// <summary>
		/// <para>プロファイル生成情報の設定ファイルのテンプレート作成する</para>
		/// <para>Values属性は、再設定する必要がある。</para>
		/// </summary>
		/// <param name="path">設定ファイルのパス</param>
		/// <returns>設定ファイルのテンプレート</returns>
		private ConfigFile iX500SSM_createTemplate(string path)
		{
			ConfigFile cfg = new ConfigFile(path);

			// [CONFIG_C]
			cfg.AddSection(new ConfigSection("CONFIG_C"));
			// Same placeholder scheme as createTemplate. iX500SSM_AddProfile overwrites
			// DESCRIPTION, SbAppID, AppSettingFolder and FOLDER.
			cfg.AddEntry("CONFIG_C", new ConfigEntry("DESCRIPTION", "Value"));
			cfg.AddEntry("CONFIG_C", new ConfigEntry("CfgID", "0"));

			// [CONFIG_M]
			cfg.AddSection(new ConfigSection("CONFIG_M"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PROC", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SIZE", "99"));

			cfg.AddEntry("CONFIG_M", new ConfigEntry("AppSettingFolder", "Value"));

			cfg.AddEntry("CONFIG_M", new ConfigEntry("Qtbl", "67"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("DocMode", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("ColMode", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Format", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PaperSize", "32769"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Reso", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("QuickStart", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("BlnkSkip", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("DirCorrection", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("RBT", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Thinknes", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("BlnkSplit", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageCntSplit", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SplitPageCnt", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzH", "85"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzV", "11"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzMagH", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzMagV", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzUnit", "2"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzAutoLength", "0"));
			// The _V200 page-size keys sit alongside the plain ones, matching the FNAME_V200 entry
			// written to the menu section.
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzH_V200", "85"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzV_V200", "11"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzMagH_V200", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzMagV_V200", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzUnit_V200", "2"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PageSzAutoLength_V200", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Zoom2", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FormatCol", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FormatBin", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MMR2_MONO_P2", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("BestBPP_LEVEL", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TypFN", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FNHed", "untitled"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FNdgt", "3"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("UseGray", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Searchable", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("DigitalSign", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TimeStamp", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("OutMode", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("HighQualityScan", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Crop", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("ScanBtnSet", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("ContinueScan", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Continue", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FaceUp", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MixMulti", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MixMulti1500", "2"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Passwd2", "\"\""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("OcrPage", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("OCRLanguage", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SavePassword2", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Password2", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("Deskew", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("PDFFormat", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("CertID", ""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("CertIDLength", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MarkerOCR", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("MarkerOcrObject", "1"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TSPassword", ""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SaveTSPassword", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("TSPUserID", ""));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("HideLoginDialog", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("RenameAfterScan", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("NonViewer", "0"));
			cfg.AddEntry("CONFIG_M", new ConfigEntry("SbAppID", "Value"));
			// Overwritten with the pictures folder or the stored save path by iX500SSM_AddProfile.
			cfg.AddEntry("CONFIG_M", new ConfigEntry("FOLDER", "Value1"));

			// [CONFIG_CARD]
			cfg.AddSection(new ConfigSection("CONFIG_CARD"));
			// CONFIG_CARD takes the place of createTemplate's CONFIG_B, and its FOLDER placeholder
			// is set to the TEMP folder by the caller.
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Qtbl", "95"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("DocMode", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("ColMode", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Format", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PaperSize", "32769"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Reso", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("QuickStart", "1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("BlnkSkip", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("DirCorrection", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("RBT", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Thinknes", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("BlnkSplit", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageCntSplit", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("SplitPageCnt", "1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzH", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzV", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzMagH", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzMagV", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzUnit", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzAutoLength", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzH_V200", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzV_V200", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzMagH_V200", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzMagV_V200", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzUnit_V200", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageSzAutoLength_V200", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Zoom2", "1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("FormatCol", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("FormatBin", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("MMR2_MONO_P2", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("BestBPP_LEVEL", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("TypFN", "1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("FNHed", ""));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("FNdgt", "3"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("UseGray", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Searchable", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("DigitalSign", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("TimeStamp", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("OutMode", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("HighQualityScan", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Crop", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("FOLDER", "Value1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("ScanBtnSet", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("ContinueScan", "1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("Continue", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("FaceUp", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("MixMulti", "1"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("MixMulti1500", "2"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("PageID", "0"));
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("NonViewer", "0"));
			// Unlike CONFIG_M, this section's SbAppID is a fixed value that the caller leaves
			// unchanged.
			cfg.AddEntry("CONFIG_CARD", new ConfigEntry("SbAppID", "13"));

			// [CONFIG_A]
			cfg.AddSection(new ConfigSection("CONFIG_A"));
			// CONFIG_A is added last, and the file reaches disk only through the caller's Update.
			cfg.AddEntry("CONFIG_A", new ConfigEntry("RenameAfterScan", "0"));

			return cfg;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// <para>[get]エラーコードを返す</para>
		/// </summary>
		public Error LastError
		{
			get
			{
				// Holds the code from the most recent operation. Each operation resets it to NONE
				// on entry, and only the failure paths that assign a code change it.
				return this.lastError;
			}
		}

		#endregion
	}
}
