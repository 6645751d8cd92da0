using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MaskFit.Common;
using MaskFit.Forms.Common;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using MaskFit.Models;
using Microsoft.Win32;
using MaskFit.Models.Settings;

namespace MaskFit.Forms.Setup
{
	public partial class PCToolSetup : Form
	{
		/// <summary>
		/// Stays true until the end of the constructor; GeneratorRadiobutton_Changed reads it so
		/// that checking a generator radio button while the form loads is not counted as an unsaved
		/// edit.
		/// </summary>
		private bool _IsOpening = true;

		/// <summary>
		/// Medium currently in use through PCToolTask; mediumRadioButton_CheckedChanged compares
		/// the clicked radio's medium with it so a switch is requested only when the medium really
		/// differs, and setupPCToolTabPage reads it to decide which controls to enable.
		/// </summary>
		private PCToolSettings.Connection _connection;
		/// <summary>
		/// Comma-separated captions of the fields that failed the last validatePCToolInput or
		/// validateWiFiInput call; formatted into the ERR1_PleaseInputValidData message.
		/// </summary>
		private string _errorFields = null;
		/// <summary>
		/// One flag per tab; any set flag makes exitButton_Click ask for confirmation before
		/// closing, and each is cleared by its own tab's save handler.
		/// </summary>
		private bool _isPCToolSettingsChanged;
		private bool _isLanSettingsChanged;
		private bool _isWiFiSettingsChanged;
		private bool _isGeneratorSettingsChanged;

		/// <summary>
		/// Kept in a field so OnClosed can detach the exact delegate instance that was added to the
		/// PCToolTask singleton.
		/// </summary>
		private DidDisconnectEventHandler _pcToolTaskDidDisconnectHandler;

		/// <summary>
		/// Replaced on each failed LAN or generator save; it drives the recoloring of invalid
		/// fields through its ErrorIndication event.
		/// </summary>
		private ErrorIndicationTask _errorIndicationTask = null;

		private DateTimeTask _datetimetask;

		/// <summary>
		/// Per-field validation results, set by the validate methods and read back by the
		/// error-indication handlers to decide which label and field to recolor.
		/// </summary>
		private bool _pcToolHostHasError;
		private bool _pcToolPortHasError;
		private bool _lanIpAddressHasError;
		private bool _lanSubnetMaskHasError;
		private bool _lanDefaultGatewayHasError;
		private bool _ssidHasError;
		private bool _wifiIpAddressHasError;
		private bool _wifiSubnetMaskHasError;
		private bool _wifiDefaultGatewayHasError;
		private bool _generatorIpAddressHasError;

		#region Constructor


		public PCToolSetup()
		{
			// Must run first: every control touched below is created there.
			InitializeComponent();
			
			_IsOpening = true;
			Cursor.Show();
			Cursor.Current = Cursors.WaitCursor;
			titleBarLabel.Text = Properties.Resources.Communication;
			pcToolTabPage.Text = Properties.Resources.TAB_PCTool;
			lanTabPage.Text = Properties.Resources.TAB_LAN;
			wifiTabPage.Text = Properties.Resources.TAB_WiFi;
			GeneratorTabPage.Text = Properties.Resources.TAB_Generator;


			// pcTool
			PCToolSettings pcToolSettings = Settings.Instance.PCToolSettings;
			pcToolDescriptionTextBox.Text = Properties.Resources.TEXT_PleaseInputPCToolSettings;

			hostLabel.Text = Properties.Resources.Host;
			portLabel.Text = Properties.Resources.Port;
			statusLabel.Text = Properties.Resources.Status;
			hostTextBox.Text = pcToolSettings.PCToolHost;
			portTextBox.Text = pcToolSettings.PCToolPort.ToString();
			saveButton.Text = Properties.Resources.BTN_Save;
            saveButton.BackColor = Globals.ButtonDefaultBackColor;
            saveButton.ForeColor = Globals.ButtonDefaultForeColor;
			connectButton.Text = Properties.Resources.BTN_Connect;
            connectButton.BackColor = Globals.ButtonDefaultBackColor;
            connectButton.ForeColor = Globals.ButtonDefaultForeColor;
			exitButton.Text = Properties.Resources.BTN_Exit;
            exitButton.BackColor = Globals.ButtonDefaultBackColor;
            exitButton.ForeColor = Globals.ButtonDefaultForeColor;

			usbRadioButton.Text = Properties.Resources.TTL_Serial;
            lanRadioButton.Text = Properties.Resources.TTL_Lan;
            wifiRadioButton.Text = Properties.Resources.TTL_WiFi;

			Settings s1 = Settings.Instance;
			GlobalSettings g1 = s1.GlobalSettings;
			// While the generator mode is on, the Wi-Fi medium cannot be picked on the first tab.
			if (g1.GeneratorON==true)
			{
				wifiRadioButton.Enabled = false;
				wifiRadioButton.Invalidate();
			}

			// lan
			lanDescriptionTextBox.Text = Properties.Resources.TEXT_PleaseInputLANSettings;

			lanIpAddressLabel.Text = Properties.Resources.IPAddress;
			lanSubnetMaskLabel.Text = Properties.Resources.SubnetMask;
            // Locale-dependent size for the gateway caption: 3082 shrinks it to 14 pt, while 1036
            // and 1046 keep the designer's 18 pt; any other locale leaves the font untouched.
            if (AppStatus.Current.LocalId == "1036")                                     // France
            {   //FRE
                this.lanDefaultGatewayLabel.Font = new Font(this.lanDefaultGatewayLabel.Font.Name, 18, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")                           //Spain
            {   // SPY
                this.lanDefaultGatewayLabel.Font = new Font(this.lanDefaultGatewayLabel.Font.Name, 14, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")                           // Brazil
            {	// PTB
                this.lanDefaultGatewayLabel.Font = new Font(this.lanDefaultGatewayLabel.Font.Name, 18, FontStyle.Regular);
            }
            

			lanDefaultGatewayLabel.Text = Properties.Resources.DefaultGateway;


			Network netWork = new Network();
			string ipAddress = null;
			string defaultGateway = null;
			string subnetMask = null;
			string macAddress = null; 

			// With DHCP the stored addresses may be stale, so the live adapter values replace them
			// in the in-memory settings before they are shown; nothing is saved at this point.
			if (pcToolSettings.EnableDHCP == true)
			{
				netWork.Get_IpAddrTable(ref ipAddress, ref subnetMask);
				netWork.Get_AdaptersAddresses(ref defaultGateway, ref macAddress);

				pcToolSettings.IpAddress = ipAddress;
				pcToolSettings.Subnetmask = subnetMask;
				pcToolSettings.DafaultGateway = defaultGateway;
			}

			lanIpAddressTextBox.Text = pcToolSettings.IpAddress;
			lanSubnetMaskTextBox.Text = pcToolSettings.Subnetmask;
			lanDefaultGatewayTextBox.Text = pcToolSettings.DafaultGateway;

			// Under static addressing the adapter query above was skipped, so it runs here only to
			// get the MAC address; the gateway it returns is not displayed.
			if (macAddress == null)
			{
				netWork.Get_AdaptersAddresses(ref defaultGateway, ref macAddress);
			}
			lanMACAddressTextBox.Text = macAddress;

			lanSaveButton.Text = Properties.Resources.BTN_Save;
            lanSaveButton.BackColor = Globals.ButtonDefaultBackColor;
            lanSaveButton.ForeColor = Globals.ButtonDefaultForeColor;
			exitButton1.Text = Properties.Resources.BTN_Exit;
            exitButton1.BackColor = Globals.ButtonDefaultBackColor;
            exitButton1.ForeColor = Globals.ButtonDefaultForeColor;

			lanUseDhcpRadioButton.Text = Properties.Resources.TEXT_UsesDHCP;
			// Setting these fires lanUseDhcpRadioButton_CheckedChanged, which enables the three
			// address boxes only for a static IP; it also sets _isLanSettingsChanged, which is
			// cleared further down.
			lanUseDhcpRadioButton.Checked = pcToolSettings.EnableDHCP;
			lanSpecifyIpRadioButton.Text = Properties.Resources.TEXT_SpecifyIPAddress;
			lanSpecifyIpRadioButton.Checked = !pcToolSettings.EnableDHCP;

			// wifi
			wifiDescriptionTextBox.Text = Properties.Resources.TEXT_PleaseInputWiFiSettings;

			wifiSsidLabel.Text = Properties.Resources.SSID;
			wifiPasswordLabel.Text = Properties.Resources.TEXT_WiFiPassword;
			wifiIpAddressLabel.Text = Properties.Resources.IPAddress;
			wifiSubnetMaskLabel.Text = Properties.Resources.SubnetMask;
			showPasswordCheckBox.Text = Properties.Resources.TEXT_ShowPasswordCharacters;

			
			// The show-password box is usable only while ShowWiFiPassword is set;
			// searchssidbutton_Click sets it and clears the password, and wifiSaveButton_Click
			// resets it to false.
			if (pcToolSettings.ShowWiFiPassword)
			{
				showPasswordCheckBox.Enabled = true;
			}
			else
			{
				showPasswordCheckBox.Enabled = false;
			}

            if (AppStatus.Current.LocalId == "1036")                                     // France
            {   //FRE
                this.wifiDefaultGatewayLabel.Font = new Font(this.wifiDefaultGatewayLabel.Font.Name, 18, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")                           //Spain
            {   // SPY
                this.wifiDefaultGatewayLabel.Font = new Font(this.wifiDefaultGatewayLabel.Font.Name, 14, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")                           // Brazil
            {	// PTB
                this.wifiDefaultGatewayLabel.Font = new Font(this.wifiDefaultGatewayLabel.Font.Name, 18, FontStyle.Regular);
            }
            wifiDefaultGatewayLabel.Text = Properties.Resources.DefaultGateway;
            
			wifiSsidComboBox.Text = pcToolSettings.WiFiSsid;

			wifiPasswordTextBox.Text = pcToolSettings.WiFiPassword;
			wifiIpAddressTextBox.Text = pcToolSettings.WiFiIpAddress;
			wifiSubnetMaskTextBox.Text = pcToolSettings.WiFiSubnetMask;
			wifiDefaultGatewayTextBox.Text = pcToolSettings.WiFiDefaultGateway;

			wifiSaveButton.Text = Properties.Resources.BTN_Save;
            wifiSaveButton.BackColor = Globals.ButtonDefaultBackColor;
            wifiSaveButton.ForeColor = Globals.ButtonDefaultForeColor;
			exitButton2.Text = Properties.Resources.BTN_Exit;
            exitButton2.BackColor = Globals.ButtonDefaultBackColor;
            exitButton2.ForeColor = Globals.ButtonDefaultForeColor;
			searchssidbutton.Text = Properties.Resources.SearchSSID;
            searchssidbutton.BackColor = Globals.ButtonDefaultBackColor;
            searchssidbutton.ForeColor = Globals.ButtonDefaultForeColor;

			wifiSpecifyIpRadioButton.Text = Properties.Resources.TEXT_SpecifyIPAddress;
			wifiUseDhcpRadioButton.Text = Properties.Resources.TEXT_UsesDHCP;
			wifiUseDhcpRadioButton.Checked = pcToolSettings.WiFiUsesDhcp;

			// Checking one radio in wifiDhcpRadioPanel unchecks the other, and
			// wifiDhcpRadioButton_CheckedChanged then enables or disables the static address boxes
			// to match.
			if (pcToolSettings.WiFiUsesDhcp)
			{
				wifiUseDhcpRadioButton.Checked = true;
			}
			else
			{
				wifiSpecifyIpRadioButton.Checked = true;
			}

			//generator
			GLANradioButton.Text = Properties.Resources.TAB_LAN;
			GWiFiradioButton.Text = Properties.Resources.TAB_WiFi;
			generatorIpAddressLabel.Text = Properties.Resources.IPAddress;
			generatorSubnetMaskLabel.Text = Properties.Resources.SubnetMask;

            if (AppStatus.Current.LocalId == "1036")                                     // France
            {   //FRE
                // Built from the Wi-Fi gateway label's font name; both labels use Segoe UI in the
                // designer, so only the size differs by locale.
                this.generatorDefaultGatewayLabel.Font = new Font(this.wifiDefaultGatewayLabel.Font.Name, 18, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")                           //Spain
            {   // SPY
                this.generatorDefaultGatewayLabel.Font = new Font(this.wifiDefaultGatewayLabel.Font.Name, 14, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")                           // Brazil
            {	// PTB
                this.generatorDefaultGatewayLabel.Font = new Font(this.wifiDefaultGatewayLabel.Font.Name, 18, FontStyle.Regular);
            }
            generatorDefaultGatewayLabel.Text = Properties.Resources.DefaultGateway;
			generatorMACAddressLabel.Text = Properties.Resources.MACAddress;
			generatorSaveButton.Text = Properties.Resources.BTN_Save;
            generatorSaveButton.BackColor = Globals.ButtonDefaultBackColor;
            generatorSaveButton.ForeColor = Globals.ButtonDefaultForeColor;
			generatorexitButton.Text = Properties.Resources.BTN_Exit;
            generatorexitButton.BackColor = Globals.ButtonDefaultBackColor;
            generatorexitButton.ForeColor = Globals.ButtonDefaultForeColor;

			// 0 selects LAN and 1 Wi-Fi, the same codes generatorSaveButton_Click stores; any
			// other value leaves both unchecked. _IsOpening is still true, so these checks are not
			// flagged as edits.
			if (pcToolSettings.GeneratorConnection == 0)
			{
				GLANradioButton.Checked = true;
			}
			else if (pcToolSettings.GeneratorConnection == 1)
			{
				GWiFiradioButton.Checked = true;
			}
			// The hidden generator subnet and gateway boxes are filled from the LAN Subnetmask and
			// DafaultGateway settings, not from generator-specific values.
			generatorIpAddressTextBox.Text = pcToolSettings.GeneratorIP;
			generatorSubnetMaskTextBox.Text = pcToolSettings.Subnetmask;
			generatorDefaultGatewayTextBox.Text = pcToolSettings.DafaultGateway;
			
			
			//--------------------------
			_connection = PCToolTask.Instance.Connection;

			// _connection was just read from PCToolTask; checking the matching radio here
			// re-enters mediumRadioButton_CheckedChanged, which then finds no change and does not
			// call ChangeConnection.
			setupPCToolTabPage();
			// Lets the form reflect disconnections PCToolTask reports while it is open; detached
			// again in OnClosed.
			_pcToolTaskDidDisconnectHandler = new DidDisconnectEventHandler(pcToolTask_DidDisconnect);
			PCToolTask.Instance.DidDisconnect += _pcToolTaskDidDisconnectHandler;

			// Each tick updates DateTimelabel; the task is stopped in the exit and connect
			// handlers before the form closes.
			_datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += datetimetask_DateTimeTick;
			_datetimetask.Start();

			// Filling the controls above fired handlers that set these flags, so they are cleared
			// only after every control has its loaded value.
			_isPCToolSettingsChanged = false;
			_isLanSettingsChanged = false;
			_isWiFiSettingsChanged = false;
			_isGeneratorSettingsChanged = false;

			FormUtils.setDisplayStartTime();
            
			// Wi-Fi resetting for confirmation
			if (_connection == PCToolSettings.Connection.WiFi)
			{
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
				// Connect stays disabled while the link is cycled; setupPCToolTabPage at the end
				// of this block recomputes it from the reconnected state.
				connectButton.Enabled = false;
				connectButton.Invalidate();

				// set to serial
				PCToolSettings.Connection connection;
				connection = PCToolSettings.Connection.Serial;
				// Switching to serial and then back to Wi-Fi, with 1500 ms and 500 ms pauses,
				// restarts the Wi-Fi link; the form thread is blocked for about two seconds
				// meanwhile.
				PCToolTask.Instance.ChangeConnection(connection);
				System.Threading.Thread.Sleep(1500);
				// back to wifi
				connection = PCToolSettings.Connection.WiFi;
				PCToolTask.Instance.ChangeConnection(connection);
				_connection = connection;
				System.Threading.Thread.Sleep(500);

				Cursor.Current = Cursors.Default;
				setupPCToolTabPage();
			}

            
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			
			// Mac address
			WiFiMACAddressLabel.Text = MaskFit.Properties.Resources.MACAddress;
			lanMACAddressLabel.Text = MaskFit.Properties.Resources.MACAddress;
			
			// set to Wi-Fi
			PCToolSettings.Connection connectionWiFi;
			connectionWiFi = PCToolSettings.Connection.WiFi;
			PCToolSettings.Connection connectionOriginal;
			connectionOriginal = _connection;
			// The MAC address is read through the Wi-Fi medium, so any other connection is
			// switched over first with a 1500 ms pause and restored below; _connection follows
			// each switch so setupPCToolTabPage shows the medium actually in use.
			if (_connection != connectionWiFi)
			{
				PCToolTask.Instance.ChangeConnection(connectionWiFi);
				System.Threading.Thread.Sleep(1500);
				_connection = connectionWiFi;
				setupPCToolTabPage();
			}
			// Called only while the Wi-Fi medium is active, which the block above ensures.
			WiFiMACAddressTextBox.Text = PCToolTask.Instance.GetMAC();
			// Disabling the WinCE InputPanel keeps the soft keyboard hidden when the form appears.
			inputPanel1.Enabled = false;
			
			InputPanel inputPanelsetting = new InputPanel();
			// adjust screen position (previous position)
			inputPanelsetting.SetInputPanel(20, 280);

			// back to the original connection
			if (connectionOriginal != connectionWiFi)
			{
				// Restores the medium that was active when the form opened, with a 500 ms pause,
				// and redraws the first tab for it.
				PCToolTask.Instance.ChangeConnection(connectionOriginal);
				System.Threading.Thread.Sleep(500);
				_connection = connectionOriginal;
				setupPCToolTabPage();
			}
			

			Cursor.Current = Cursors.Default;

			// set the cursor to empty
			Cursor.Current = Cursors.Default;
			Cursor.Hide();

			// From here on, generator radio changes count as user edits.
			_IsOpening = false;
		}

		#endregion


		// Update Datetime display on standard time
		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			string dt;
			Settings s = Settings.Instance;  // for global settings

			dt = e.DateTime;
			// Shows the already formatted text supplied by DateTimeTask; no formatting is done
			// here.
			DateTimelabel.Text = dt;
		}


		/// <summary>
		/// Serial disables host, port, save and connect and shows Ready; LAN and Wi-Fi enable the
		/// editors and show Connected or NotConnected, enabling connect only when disconnected and
		/// the saved host and port pass isHostAndPortValid. Generator and any other value leave the
		/// controls as they are.
		/// </summary>
		private void setupPCToolTabPage()
		{
			switch (_connection)
			{
				case PCToolSettings.Connection.Serial:
					usbRadioButton.Checked = true;
					connectButton.Enabled = false;
					connectButton.Invalidate();
					
					statusTextBox.Text = Properties.Resources.Ready;
					hostTextBox.Enabled = false;
					portTextBox.Enabled = false;
					saveButton.Enabled = false;
					saveButton.Invalidate();
					break;
				case PCToolSettings.Connection.Lan:
					lanRadioButton.Checked = true;
					if (PCToolTask.Instance.IsConnected)
					{
						connectButton.Enabled = false;
						connectButton.Invalidate();
						statusTextBox.Text = Properties.Resources.Connected;
					}
					else
					{
						// Judged on the saved settings, so edits not yet saved with saveButton do
						// not affect whether connect is enabled.
						connectButton.Enabled = isHostAndPortValid();
						statusTextBox.Text = Properties.Resources.NotConnected;
					}
					hostTextBox.Enabled = true;
					portTextBox.Enabled = true;
					saveButton.Enabled = true;
					saveButton.Invalidate();
					break;
				case PCToolSettings.Connection.WiFi:
					wifiRadioButton.Checked = true;
					if (PCToolTask.Instance.IsConnected)
					{
						connectButton.Enabled = false;
						connectButton.Invalidate();
						statusTextBox.Text = Properties.Resources.Connected;
					}
					else
					{
						connectButton.Enabled = isHostAndPortValid();
						statusTextBox.Text = Properties.Resources.NotConnected;
					}
					hostTextBox.Enabled = true;
					portTextBox.Enabled = true;
					saveButton.Enabled = true;
					saveButton.Invalidate();
					break;
				case PCToolSettings.Connection.Generator:
				default:
					break;
			}
		}

		/// <summary>
		/// Unlike setupPCToolTabPage, this enables connect whenever PCToolTask is disconnected,
		/// without checking host and port.
		/// </summary>
		private void setupConnectButton()
		{
			if (PCToolTask.Instance.IsConnected)
			{
				connectButton.Enabled = false;
				connectButton.Invalidate();
				statusTextBox.Text = Properties.Resources.Connected;
			}
			else
			{
				connectButton.Enabled = true;
				connectButton.Invalidate();
				statusTextBox.Text = Properties.Resources.NotConnected;
			}
		}

		/// <summary>
		/// Fires both for the button being unchecked and for the one being checked. The Tag strings
		/// set in the designer ("0" on usbRadioButton, "1" on lanRadioButton, "2" on
		/// wifiRadioButton) are parsed and cast straight to Connection, so the enum's numeric
		/// values must match those tags.
		/// </summary>
		private void mediumRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = (RadioButton)sender;
			int i = Int32.Parse((string)radioButton.Tag);

			PCToolSettings.Connection connection = (PCToolSettings.Connection)i;
			// Only the newly checked button acts, and only when its medium differs from
			// _connection, so the programmatic checks made by setupPCToolTabPage do not trigger a
			// second switch.
			if (radioButton.Checked && connection != _connection)
			{
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
				PCToolTask.Instance.ChangeConnection(connection);
				Cursor.Current = Cursors.Default;
				// Assigned before setupPCToolTabPage so the radio it checks already matches
				// _connection.
				_connection = connection;
				setupPCToolTabPage();
			}

			// Runs on every event, including the uncheck of the previous button, so host, port and
			// save always follow whichever radio is checked now.
			if (usbRadioButton.Checked)
			{
				hostTextBox.Enabled = false;
				portTextBox.Enabled = false;
				saveButton.Enabled = false;
				saveButton.Invalidate();
			}
			else
			{
				hostTextBox.Enabled = true;
				portTextBox.Enabled = true;
				saveButton.Enabled = true;
				saveButton.Invalidate();
			}
		}

		/// <summary>
		/// Checks the saved PCToolSettings, not the text boxes; returns true only for a port in
		/// 0..65535 and a host accepted by Utils.IsValidHostname.
		/// </summary>
		private bool isHostAndPortValid()
		{
			PCToolSettings pcToolSettings = Settings.Instance.PCToolSettings;

			try
			{
				int port = pcToolSettings.PCToolPort;
				// With a stored port of 70000, 70000 > 0xFFFF (65535) makes this return false; any
				// exception while reading the settings also ends in false.
				if (port < 0 || port > 0xFFFF)
				{
					return false;
				}

				if (Utils.IsValidHostname(pcToolSettings.PCToolHost))
				{
					return true;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}



		/// <summary>
		/// Shared by every tab's exit button; a click that FormUtils.IsDisableClick rejects is
		/// ignored.
		/// </summary>
		private void exitButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			// If any tab has unsaved edits, a warning dialog with No as the default is shown, and
			// only Yes goes on to close.
			if (_isPCToolSettingsChanged || _isLanSettingsChanged || _isWiFiSettingsChanged || _isGeneratorSettingsChanged)
			{
				string caption, text;
				caption = Properties.Resources.CAP_BrandName;
				text = Properties.Resources.TEXT_ChangesNotSaved;

				DialogResult dialogResult = MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

				if (dialogResult != DialogResult.Yes)
				{
					return;
				}
			}

			// The timer is stopped before closing so it no longer writes into the label; Cancel
			// tells this exit apart from a successful connect, which closes with OK.
			_datetimetask.Stop();
			_datetimetask = null;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// The LAN tab's exit goes through the same confirmation and close path.
		/// </summary>
		private void exitButton1_Click(object sender, EventArgs e)
		{
			exitButton_Click(sender, e);
		}

		/// <summary>
		/// The Wi-Fi tab's exit goes through the same confirmation and close path.
		/// </summary>
		private void exitButton2_Click(object sender, EventArgs e)
		{
			exitButton_Click(sender, e);
		}

		/// <summary>
		/// On a successful PCToolTask.Connect the form closes with DialogResult.OK; on failure it
		/// stays open and shows an error that names PCToolTask.Instance.Medium.
		/// </summary>
		private void connectButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			if (PCToolTask.Instance.Connect())
			{
				connectButton.Enabled = false;
				connectButton.Invalidate();
				statusTextBox.Text = Properties.Resources.Connected;
				Cursor.Current = Cursors.Default;
				_datetimetask.Stop();
				_datetimetask = null;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				Cursor.Current = Cursors.Default;
				string caption, text;
				caption = Properties.Resources.CAP_BrandName;
				text = String.Format(Properties.Resources.ERR1_FailedConnection, PCToolTask.Instance.Medium);
				
				// Redefine status for WifiDisconnected
				if (wifiRadioButton.Checked)
				{
					// For Wi-Fi the status box reports how far the link got: NotConnected for
					// Closed or ReadyWifiConnect, the TAB_WiFi caption plus Connected once the
					// Wi-Fi link, TCP socket or mask connection is up, and any other state keeps
					// the previous text.
					switch (PCToolTask.Instance.IsState)
					{
						case PCToolTask.ConnectionStatus.Closed:
						case PCToolTask.ConnectionStatus.ReadyWifiConnect:
							statusTextBox.Text = Properties.Resources.NotConnected;
							break;
						case PCToolTask.ConnectionStatus.WifiConnected:
						case PCToolTask.ConnectionStatus.SocketOpenTCP:
						case PCToolTask.ConnectionStatus.MaskConnected:
							statusTextBox.Text = Properties.Resources.TAB_WiFi + " " + Properties.Resources.Connected;;
							break;
						default:
							break;
					}
				}
				MessageBox.Show(text, caption);
			}
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			// Disabled during the save so a second click cannot start another one, and re-enabled
			// on both the error path and the success path.
			saveButton.Enabled = false;
			saveButton.Invalidate();
			string caption;
			caption = Properties.Resources.CAP_BrandName;

			if (!validatePCToolInput())
			{
				string text;
				text = String.Format(Properties.Resources.ERR1_PleaseInputValidData, _errorFields);
				MessageBox.Show(text, caption);
				saveButton.Enabled = true;
				saveButton.Invalidate();
				return;
			}

			Settings s = Settings.Instance;
			s.PCToolSettings.PCToolHost = hostTextBox.Text;
			// UInt16.Parse throws for non-numeric text or values above 65535; it runs only after
			// validatePCToolInput has accepted the port text.
			s.PCToolSettings.PCToolPort = UInt16.Parse(portTextBox.Text);

			// PCToolTask disconnects and reloads communication only when FormUtils.Save reports
			// success; _isPCToolSettingsChanged is cleared either way.
			bool result = FormUtils.Save(s, true);
			if (result)
			{
				PCToolTask.Instance.Disconnect();
				PCToolTask.Instance.UpdateCommunication();
			}

			_isPCToolSettingsChanged = false;

			saveButton.Enabled = true;
			saveButton.Invalidate();
		}

		/// <summary>
		/// Raised by PCToolTask; re-enables connect without rechecking host and port.
		/// </summary>
		private void pcToolTask_DidDisconnect(object sender, DidDisconnectEventArgs e)
		{
			connectButton.Enabled = true;
			connectButton.Invalidate();
			statusTextBox.Text = Properties.Resources.NotConnected;
		}

		/// <summary>
		/// Builds _errorFields from the failing captions; for example, an empty host and the port
		/// "abc" give the Host and Port captions joined by ", ". Returns true only when both fields
		/// pass.
		/// </summary>
		private bool validatePCToolInput()
		{
			StringBuilder errorFields = new StringBuilder();

			if (String.IsNullOrEmpty(hostTextBox.Text) || !Utils.IsValidHostname(hostTextBox.Text))
			{
				errorFields.Append(Properties.Resources.Host);
				_pcToolHostHasError = true;
			}
			else
			{
				_pcToolHostHasError = false;
			}

			if (String.IsNullOrEmpty(portTextBox.Text) || !Utils.IsValidPort(portTextBox.Text))
			{
				if (errorFields.Length > 0)
				{
					errorFields.Append(", ");
				}
				errorFields.Append(Properties.Resources.Port);

				_pcToolPortHasError = true;
			}
			else
			{
				_pcToolPortHasError = false;
			}

			_errorFields = errorFields.ToString();

			return !(_pcToolHostHasError || _pcToolPortHasError);
		}

		/// <summary>
		/// Any edit, including the value the constructor loads, sets the flag; the constructor
		/// clears it after loading.
		/// </summary>
		private void hostTextBox_TextChanged(object sender, EventArgs e)
		{
			_isPCToolSettingsChanged = true;
		}

		private void portTextBox_TextChanged(object sender, EventArgs e)
		{
			_isPCToolSettingsChanged = true;
		}

		/// <summary>
		/// The static address boxes are editable only when DHCP is not chosen. Both LAN radios set
		/// the change flag, so one toggle sets it twice.
		/// </summary>
		private void lanUseDhcpRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (lanUseDhcpRadioButton.Checked)
			{
				lanIpAddressTextBox.Enabled = false;
				lanSubnetMaskTextBox.Enabled = false;
				lanDefaultGatewayTextBox.Enabled = false;
			}
			else
			{
				lanIpAddressTextBox.Enabled = true;
				lanSubnetMaskTextBox.Enabled = true;
				lanDefaultGatewayTextBox.Enabled = true;
			}

			_isLanSettingsChanged = true;
		}

		private void lanSpecifyIpRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			_isLanSettingsChanged = true;
		}

		private void lanIpAddressTextBox_TextChanged(object sender, EventArgs e)
		{
			_isLanSettingsChanged = true;
		}

		private void lanSubnetMaskTextBox_TextChanged(object sender, EventArgs e)
		{
			_isLanSettingsChanged = true;
		}

		private void lanDefaultGatewayTextBox_TextChanged(object sender, EventArgs e)
		{
			_isLanSettingsChanged = true;
		}

		/// <summary>
		/// With static addressing, invalid fields are recolored through ErrorIndicationTask and the
		/// save button stays disabled until the task reports Finished. With DHCP nothing is
		/// validated and whatever text is in the boxes is stored.
		/// </summary>
		private void lanSaveButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			lanSaveButton.Enabled = false;
			lanSaveButton.Invalidate();
			
			if (!lanUseDhcpRadioButton.Checked)
			{
				if (!validateLanInput())
				{
					_errorIndicationTask = new ErrorIndicationTask(500, 3);
					
					_errorIndicationTask.ErrorIndication += new ErrorIndicationEventHandler(lanErrorIndicationEventHandler);
					_errorIndicationTask.Start();
					
					return;
				}
			}
			
			bool enableDHCP = lanUseDhcpRadioButton.Checked;
			string ipAddress = lanIpAddressTextBox.Text;
			string subnetMask = lanSubnetMaskTextBox.Text;
			string defaultGateway = lanDefaultGatewayTextBox.Text;
			string caption = Properties.Resources.CAP_BrandName;

			// The registry writes, the NDIS rebind and the settings save run under PowerTask's
			// shutdown lock, so they cannot interleave with other code holding that same lock.
			lock (PowerTask.Instance.ShutdownLock)
			{
				// EnableDHCP is stored as DWORD 1 or 0 and the addresses as strings under
				// PCToolSettings.RegistryKeyTcpip; Utils.RebindNDIS is called only after all four
				// values are written.
				Registry.SetValue(PCToolSettings.RegistryKeyTcpip, "EnableDHCP", enableDHCP ? 1 : 0, RegistryValueKind.DWord);
				Registry.SetValue(PCToolSettings.RegistryKeyTcpip, "IpAddress", ipAddress, RegistryValueKind.String);
				Registry.SetValue(PCToolSettings.RegistryKeyTcpip, "Subnetmask", subnetMask, RegistryValueKind.String);
				Registry.SetValue(PCToolSettings.RegistryKeyTcpip, "DefaultGateway", defaultGateway, RegistryValueKind.String);
				Utils.RebindNDIS();

				Settings s = Settings.Instance;
				s.PCToolSettings.EnableDHCP = enableDHCP;
				s.PCToolSettings.IpAddress = ipAddress;
				s.PCToolSettings.Subnetmask = subnetMask;
				s.PCToolSettings.DafaultGateway = defaultGateway;
				FormUtils.Save(s, true);

				Network netWork = new Network();
				string networkIpAddress = null;
				string networkSubnetMask = null;
				string networkDefaultGateway = null;
				string networkMACAddress = null;

				// After a DHCP save the thread waits 2 seconds and then shows the addresses the
				// adapter reports; writing them sets _isLanSettingsChanged, which is cleared at
				// the end of this method.
				if (enableDHCP == true)
				{
					System.Threading.Thread.Sleep(2000);

					netWork.Get_IpAddrTable(ref networkIpAddress, ref networkSubnetMask);
					netWork.Get_AdaptersAddresses(ref networkDefaultGateway, ref networkMACAddress);

					lanIpAddressTextBox.Text = networkIpAddress;
					lanSubnetMaskTextBox.Text = networkSubnetMask;
					lanDefaultGatewayTextBox.Text = networkDefaultGateway;
				}
			}

			string text = Properties.Resources.TEXT_SaveSucceeded;
			MessagePanel.Show(text, caption);

			lanSaveButton.Enabled = true;
			lanSaveButton.Invalidate();

			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			// After a LAN save the current PC tool connection is dropped and communication is
			// reloaded, with a wait cursor meanwhile.
			PCToolTask.Instance.Disconnect();
			PCToolTask.Instance.UpdateCommunication();
			Cursor.Current = Cursors.Default;

			_isLanSettingsChanged = false;
		}

		/// <summary>
		/// Each field must be non-empty and pass Utils.IsValidIpAddress; the subnet mask goes
		/// through the same check as an address. All three flags are recomputed on every call.
		/// </summary>
		private bool validateLanInput()
		{
			_lanIpAddressHasError = String.IsNullOrEmpty(lanIpAddressTextBox.Text) || !Utils.IsValidIpAddress(lanIpAddressTextBox.Text);
			_lanSubnetMaskHasError = String.IsNullOrEmpty(lanSubnetMaskTextBox.Text) || !Utils.IsValidIpAddress(lanSubnetMaskTextBox.Text);
			_lanDefaultGatewayHasError = String.IsNullOrEmpty(lanDefaultGatewayTextBox.Text) || !Utils.IsValidIpAddress(lanDefaultGatewayTextBox.Text);

			return !(_lanIpAddressHasError || _lanSubnetMaskHasError || _lanDefaultGatewayHasError);
		}
		
		/// <summary>
		/// Finished re-enables the LAN save button. Highlight applies the error colors and any
		/// other state restores the normal colors, only on fields whose flag is set.
		/// </summary>
		private void lanErrorIndicationEventHandler(object sender, ErrorIndicationEventArgs e)
		{
			if (e.ErrorIndicationState == ErrorIndicationState.Finished)
			{
				lanSaveButton.Enabled = true;
				lanSaveButton.Invalidate();
				
				return;
			}
			
			Color requiredLabelForeColor;
			Color requiredFieldBackColor;
			
			requiredLabelForeColor = (e.ErrorIndicationState == ErrorIndicationState.Highlight) ? Globals.DialogErrorRequiredForeColor : Globals.DialogNormalRequiredForeColor;
			requiredFieldBackColor = (e.ErrorIndicationState == ErrorIndicationState.Highlight) ? Globals.DialogErrorBackColor : Globals.DialogNormalBackColor;
			
			if (_lanIpAddressHasError)
			{
				lanIpAddressLabel.ForeColor = requiredLabelForeColor;
				lanIpAddressTextBox.BackColor = requiredFieldBackColor;
			}
			if (_lanSubnetMaskHasError)
			{
				lanSubnetMaskLabel.ForeColor = requiredLabelForeColor;
				lanSubnetMaskTextBox.BackColor = requiredFieldBackColor;
			}
			if (_lanDefaultGatewayHasError)
			{
				lanDefaultGatewayLabel.ForeColor = requiredLabelForeColor;
				lanDefaultGatewayTextBox.BackColor = requiredFieldBackColor;
			}
		}

		/// <summary>
		/// Shared by both Wi-Fi radios, so one toggle calls it twice; the outcome depends only on
		/// wifiUseDhcpRadioButton.
		/// </summary>
		private void wifiDhcpRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (wifiUseDhcpRadioButton.Checked)
			{
				wifiIpAddressTextBox.Enabled = false;
				wifiSubnetMaskTextBox.Enabled = false;
				wifiDefaultGatewayTextBox.Enabled = false;
			}
			else
			{
				wifiIpAddressTextBox.Enabled = true;
				wifiSubnetMaskTextBox.Enabled = true;
				wifiDefaultGatewayTextBox.Enabled = true;
			}

			_isWiFiSettingsChanged = true;
		}

		private void ssidTextBox_TextChanged(object sender, EventArgs e)
		{
			_isWiFiSettingsChanged = true;
		}

		private void wifiPasswordTextBox_TextChanged(object sender, EventArgs e)
		{
			_isWiFiSettingsChanged = true;
		}

		private void wifiIpAddressTextBox_TextChanged(object sender, EventArgs e)
		{
			_isWiFiSettingsChanged = true;
		}

		private void wifiSubnetMaskTextBox_TextChanged(object sender, EventArgs e)
		{
			_isWiFiSettingsChanged = true;
		}

		private void wifiDefaultGatewayTextBox_TextChanged(object sender, EventArgs e)
		{
			_isWiFiSettingsChanged = true;
		}

		private void wifiSaveButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			this.wifiSaveButton.Enabled = false;
			this.wifiSaveButton.Invalidate();

			string caption;
			caption = Properties.Resources.CAP_BrandName;

			// The IP, mask and gateway are validated only when DHCP is not selected. The SSID only
			// has to be non-empty.
			if (!validateWiFiInput())
			{
				string text;
				text = String.Format(Properties.Resources.ERR1_PleaseInputValidData, _errorFields);
				MessageBox.Show(text, caption);
				this.wifiSaveButton.Enabled = true;
				this.wifiSaveButton.Invalidate();
				return;
			}

			Settings s = Settings.Instance;
            // The static address texts are stored even when DHCP is selected.
            s.PCToolSettings.WiFiUsesDhcp = wifiUseDhcpRadioButton.Checked;
            s.PCToolSettings.WiFiSsid = wifiSsidComboBox.Text;
			s.PCToolSettings.WiFiPassword = wifiPasswordTextBox.Text;
			s.PCToolSettings.WiFiIpAddress = wifiIpAddressTextBox.Text;
			s.PCToolSettings.WiFiSubnetMask = wifiSubnetMaskTextBox.Text;
			s.PCToolSettings.WiFiDefaultGateway = wifiDefaultGatewayTextBox.Text;
			// Clearing ShowWiFiPassword means the show-password box opens disabled next time; only
			// a fresh SSID search enables it again.
			s.PCToolSettings.ShowWiFiPassword = false;

			FormUtils.Save(s, true);
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			// As on the LAN tab, the current connection is dropped and communication reloaded
			// after the save.
			PCToolTask.Instance.Disconnect();
			PCToolTask.Instance.UpdateCommunication();
			Cursor.Current = Cursors.Default;

			_isWiFiSettingsChanged = false;

			this.wifiSaveButton.Enabled = true;
			this.wifiSaveButton.Invalidate();
		}

		/// <summary>
		/// The SSID only has to be non-empty; with DHCP selected the three address flags are forced
		/// false. Failing captions are appended in SSID, IP address, subnet mask, default gateway
		/// order.
		/// </summary>
		private bool validateWiFiInput()
		{
			StringBuilder errorFields = new StringBuilder();

			if (String.IsNullOrEmpty(wifiSsidComboBox.Text))
			{
				errorFields.Append(Properties.Resources.SSID);
				_ssidHasError = true;
			}
			else
			{
				_ssidHasError = false;
			}

			if (!wifiUseDhcpRadioButton.Checked && (String.IsNullOrEmpty(wifiIpAddressTextBox.Text) || !Utils.IsValidIpAddress(wifiIpAddressTextBox.Text)))
			{
				if (errorFields.Length > 0)
				{
					errorFields.Append(", ");
				}
				errorFields.Append(Properties.Resources.IPAddress);

				_wifiIpAddressHasError = true;
			}
			else
			{
				_wifiIpAddressHasError = false;
			}

			if (!wifiUseDhcpRadioButton.Checked && (String.IsNullOrEmpty(wifiSubnetMaskTextBox.Text) || !Utils.IsValidIpAddress(wifiSubnetMaskTextBox.Text)))
			{
				if (errorFields.Length > 0)
				{
					errorFields.Append(", ");
				}
				errorFields.Append(Properties.Resources.SubnetMask);

				_wifiSubnetMaskHasError = true;
			}
			else
			{
				_wifiSubnetMaskHasError = false;
			}

			if (!wifiUseDhcpRadioButton.Checked && (String.IsNullOrEmpty(wifiDefaultGatewayTextBox.Text) || !Utils.IsValidIpAddress(wifiDefaultGatewayTextBox.Text)))
			{
				if (errorFields.Length > 0)
				{
					errorFields.Append(", ");
				}
				errorFields.Append(Properties.Resources.DefaultGateway);

				_wifiDefaultGatewayHasError = true;
			}
			else
			{
				_wifiDefaultGatewayHasError = false;
			}

			_errorFields = errorFields.ToString();

			return !(_ssidHasError || _wifiIpAddressHasError || _wifiSubnetMaskHasError || _wifiDefaultGatewayHasError);
		}

		protected override void OnClosed(EventArgs e)
		{
			FormUtils.setDisplayStartTime();

			// Removing the handler stops the PCToolTask singleton from keeping a reference to this
			// form and calling pcToolTask_DidDisconnect on its closed controls.
			PCToolTask.Instance.DidDisconnect -= _pcToolTaskDidDisconnectHandler;

			base.OnClosed(e);
		}


		// hide InputPanel when losing focus
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			InputPanel inputPanelsetting = new InputPanel();

			// The index follows the tab order set in the designer: 0 pcTool, 1 LAN, 2 Wi-Fi. Index
			// 3, the generator tab, leaves the panel where it was.
			switch (tabControl.SelectedIndex)
			{
				case 0:
					// pctool
					inputPanelsetting.SetInputPanel(320, 220);
					break;
				case 1:
					// lan
					inputPanelsetting.SetInputPanel(320, 0);
					break;

				case 2:
					// wifi
					inputPanelsetting.SetInputPanel(320, 0);
					break;

				default:
					break;
			}
		}

		private void showPasswordCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			if (showPasswordCheckBox.Checked)
			{
				// '\0' turns masking off so the password shows in clear; unchecking restores '*'.
				wifiPasswordTextBox.PasswordChar = '\0';
			}
			else
			{
				wifiPasswordTextBox.PasswordChar = '*';
			}
		}

		/// <summary>
		/// Blocks the form thread while scanning. Wi-Fi save and the pcTool tab's exit button are
		/// disabled, the medium is switched to Wi-Fi if needed with a 1500 ms pause, and it is
		/// restored afterwards with a 500 ms pause.
		/// </summary>
		private void searchssidbutton_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			wifiSaveButton.Enabled = false;
			wifiSaveButton.Invalidate();
			exitButton.Enabled = false;
			exitButton.Invalidate();

			// remember connection
			PCToolSettings.Connection connectionWiFi;
			connectionWiFi = PCToolSettings.Connection.WiFi;
			PCToolSettings.Connection connectionOriginal;
			connectionOriginal = _connection;
			
			// Set to WiFi
			if (_connection != connectionWiFi)
			{
				PCToolTask.Instance.ChangeConnection(connectionWiFi);
				System.Threading.Thread.Sleep(1500);
				_connection = connectionWiFi;
				setupPCToolTabPage();
			}
			
			List<string> wifiList = PCToolTask.Instance.GetSSID();
			// Sorted so the dropdown lists SSIDs alphabetically.
			wifiList.Sort();
			
			// With an empty scan result the combo box keeps its old items and text.
			if (wifiList.Count > 0)
			{
				string currentSSID = wifiSsidComboBox.Text;
				int currentIndex = wifiList.IndexOf(currentSSID);
				
				// A typed SSID that is missing from the scan is put first so it stays selected: a
				// scan of [B, A] sorts to [A, B], and with "C" typed the list becomes [C, A, B]
				// with index 0 selected.
				if (currentIndex < 0)
				{
					wifiList.Insert(0, currentSSID);
					currentIndex = 0;
				}
				
				wifiSsidComboBox.Items.Clear();
				
				for(int i = 0; i < wifiList.Count; i++)
				{
					wifiSsidComboBox.Items.Add(wifiList[i]);
				}
				wifiSsidComboBox.SelectedIndex = currentIndex;
				wifiSsidComboBox.Focus();
			}
			// end of list SSID
			
			// back to the original connection
			if (connectionOriginal != connectionWiFi)
			{
				PCToolTask.Instance.ChangeConnection(connectionOriginal);
				System.Threading.Thread.Sleep(500);
				_connection = connectionOriginal;
				setupPCToolTabPage();
			}
			
			Settings s = Settings.Instance;
			// Runs after every search, even one with no results. Clearing the text sets
			// _isWiFiSettingsChanged, and ShowWiFiPassword is saved as true, which enables the
			// show-password box.
			wifiPasswordTextBox.Text = "";  // clear the password
			s.PCToolSettings.ShowWiFiPassword = true;
			FormUtils.Save(s, true);
			
			showPasswordCheckBox.Enabled = true;
			wifiSaveButton.Enabled = true;
			wifiSaveButton.Invalidate();
			exitButton.Enabled = true;
			exitButton.Invalidate();
			Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}

		// SIP for SSID
		private void wifiSsidComboBox_GotFocus(object sender, EventArgs e)
		{
			// Each focus creates a new InputPanel helper to move the soft keyboard; SSID, password
			// and the generator IP use one position, and the Wi-Fi address boxes use another.
			InputPanel ssidInput = new InputPanel();
			ssidInput.SetInputPanel(60, 260);
		}

		// SIP for Password
		private void wifiPasswordTextBox_GotFocus(object sender, EventArgs e)
		{
			InputPanel passwordInput = new InputPanel();
			passwordInput.SetInputPanel(60, 260);
		}

		// SIP for default gateway
		private void wifiDefaultGatewayTextBox_GotFocus(object sender, EventArgs e)
		{
			InputPanel defaultGatewayInput = new InputPanel();
			defaultGatewayInput.SetInputPanel(60, 60);
		}

		// SIP for Subnetmask
		private void wifiSubnetMaskTextBox_GotFocus(object sender, EventArgs e)
		{
			InputPanel subnetMaskInput = new InputPanel();
			subnetMaskInput.SetInputPanel(60, 60);
		}

		// SIP for IpAddress
		private void wifiIpAddressTextBox_GotFocus(object sender, EventArgs e)
		{
			InputPanel ipAddressInput = new InputPanel();
			ipAddressInput.SetInputPanel(60, 60);
		}

		// pcTool panel
		private void hostTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter key closes the SIP on pctool
			if (e.KeyChar == (char)(Keys.Enter))
			{
				// Disabling the WinCE InputPanel hides the soft keyboard when Enter is typed; the
				// text is left unchanged. The KeyPress handlers below follow the same pattern.
				this.inputPanel1.Enabled = false;
			}
		}

		private void portTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void lanIpAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void lanSubnetMaskTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void lanDefaultGatewayTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void wifiPasswordTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void wifiIpAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void wifiSubnetMaskTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void wifiDefaultGatewayTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		// SIP for SSID's Enter key
		private void wifiSsidComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter key closes the SIP on SSID
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}


		/* generator */

		private void generatorexitButton_Click(object sender, EventArgs e)
		{
			// The generator tab's exit goes through the same confirmation and close path.
			exitButton_Click(sender, e);
		}

		private void generatorSaveButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			this.generatorSaveButton.Enabled = false;
			this.generatorSaveButton.Invalidate();

			// An invalid IP is recolored through ErrorIndicationTask, and the save button stays
			// disabled until the task reports Finished.
			if (!validateGeneratorInput())
			{
				_errorIndicationTask = new ErrorIndicationTask(500, 3);
				
				_errorIndicationTask.ErrorIndication += new ErrorIndicationEventHandler(generatorErrorIndicationEventHandler);
				_errorIndicationTask.Start();
				
				return;
			}


			string caption = Properties.Resources.CAP_BrandName;

			// 0 for LAN and 1 for Wi-Fi, matching the constructor; with neither radio checked, 0
			// is stored.
			int generatorConnection = 0;
			if (GLANradioButton.Checked)
			{
				generatorConnection = 0;
			}
			else if(GWiFiradioButton.Checked)
			{
				generatorConnection = 1;
			}
			
			string generatorIp = generatorIpAddressTextBox.Text;

			// Only the medium and the IP are stored, under the shutdown lock; unlike the other
			// tabs, no disconnect or reload of PCToolTask follows.
			lock (PowerTask.Instance.ShutdownLock)
			{
				Settings s = Settings.Instance;
				s.PCToolSettings.GeneratorConnection = generatorConnection;
				s.PCToolSettings.GeneratorIP = generatorIp;
				FormUtils.Save(s, false);
			}

			string text = Properties.Resources.TEXT_SaveSucceeded;
			MessagePanel.Show(text, caption);

			this.generatorSaveButton.Enabled = true;
			this.generatorSaveButton.Invalidate();
			_isGeneratorSettingsChanged = false;
		}


		private bool validateGeneratorInput()
		{
			// Only the IP is checked, since it is the only address this tab saves.
			_generatorIpAddressHasError = String.IsNullOrEmpty(generatorIpAddressTextBox.Text) || !Utils.IsValidIpAddress(generatorIpAddressTextBox.Text);
			
			return !(_generatorIpAddressHasError);
		}
		
		private void generatorErrorIndicationEventHandler(object sender, ErrorIndicationEventArgs e)
		{
			// Works like the LAN handler, but only the IP label and field are recolored, and
			// Finished re-enables the generator save button.
			if (e.ErrorIndicationState == ErrorIndicationState.Finished)
			{
				generatorSaveButton.Enabled = true;
				generatorSaveButton.Invalidate();
				
				return;
			}
			
			Color requiredLabelForeColor;
			Color requiredFieldBackColor;
			
			requiredLabelForeColor = (e.ErrorIndicationState == ErrorIndicationState.Highlight) ? Globals.DialogErrorRequiredForeColor : Globals.DialogNormalRequiredForeColor;
			requiredFieldBackColor = (e.ErrorIndicationState == ErrorIndicationState.Highlight) ? Globals.DialogErrorBackColor : Globals.DialogNormalBackColor;
			
			if (_generatorIpAddressHasError)
			{
				generatorIpAddressLabel.ForeColor = requiredLabelForeColor;
				generatorIpAddressTextBox.BackColor = requiredFieldBackColor;
			}
		}


		private void generatorIpAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)(Keys.Enter))
			{
				this.inputPanel1.Enabled = false;
			}
		}

		private void generatorIpAddressTextBox_GotFocus(object sender, EventArgs e)
		{
			InputPanel ipAddressInput = new InputPanel();
			ipAddressInput.SetInputPanel(60, 260);
		}

		private void generatorIpAddressTextBox_TextChanged(object sender, EventArgs e)
		{
			_isGeneratorSettingsChanged = true;
		}

		private void GeneratorRadiobutton_Changed(object sender, EventArgs e)
		{
			// Both generator radios share this handler; changes made while the constructor fills
			// the form are ignored.
			if(_IsOpening==false)
			{
				_isGeneratorSettingsChanged = true;
			}
		}
	}
}
