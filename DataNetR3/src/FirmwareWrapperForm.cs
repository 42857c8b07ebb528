/*
 * Windows Forms dialog for editing a firmware package: general data (date, comments), one firmware
 * image per device and one stack image, saved together through FirmwareWrapperFile. The
 * constructor takes the wrapper from the base settings, or builds a new one from the device name
 * list, and LoadFields copies it into the controls. Grid edits and file picks write straight into
 * the entries of FirmwareWrapper.DeviceFirmwareList, matched by row index. The text boxes and date
 * are copied back only by SaveFields, which SaveButton_Click calls after its size and version
 * checks pass and the user confirms a target file. Firmware files are decoded from text records
 * into raw bytes, while the stack file is split into fixed 128-byte blocks, each with a header and
 * a CRC.
 */
using System;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;
using System.Windows.Forms;
using AuxiliaryLibrary;
using DataNetAPI;
using System.IO;
namespace DataNetR3
{
	public class FirmwareWrapperForm : Form
	{
		#region Objects for file names

		/// <summary>
		/// Dialog filter strings are built from the product name followed by a resource text; each
		/// is used by a different open or save dialog.
		/// </summary>
		readonly string FirmwareWrapperFilesFilter = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG781");
		readonly string FirmwareFilesFilter = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG782");
		readonly string StackFilesFilter = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG783");
		/// <summary>
		/// Starts as the default firmware path and is replaced by each file opened with LoadButton;
		/// the save dialog uses it as the suggested name and starting folder.
		/// </summary>
		string CurrentFileName = "";
		#endregion
		#region Variables Private
		/// <summary>
		/// Clase que envuelve todo el firmware para todos los equipos en un solo archivo, más datos generales como la fecha del firmware
		/// los comentarios del firmware y los datos del stack de EmberZnet
		/// </summary>
		FirmwareWrapperFile FirmwareWrapper;
		/// <summary>
		/// Row index of the last grid cell handled by the double-click or value-changed events; it
		/// is used as an index into DeviceFirmwareList, so grid rows must stay in list order.
		/// </summary>
		int SelectedRow;
		#endregion

		#region Constructor
		public FirmwareWrapperForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			Icon = SettingsFile.BaseSettings.GetIcon();

			CurrentFileName = SettingsFile.DefaultFirmwareFilePath;

			//Copia la estructura de la configuración a la local
			FirmwareWrapper = SettingsFile.BaseSettings.FirmwareWrapper;
			// When the settings hold a wrapper, Set receives the current device name list;
			// otherwise a new wrapper is built from that same list.
			if(FirmwareWrapper == null)
				FirmwareWrapper = new FirmwareWrapperFile(SettingsFile.BaseSettings.DeviceInfoList.GetDeviceNameList());
			else
				FirmwareWrapper.Set(SettingsFile.BaseSettings.DeviceInfoList.GetDeviceNameList());

			//Carga los campos en la interface gráfica
			LoadFields();
		}

		#endregion

		#region Functions General
		/// <summary>
		/// Carga los campos con los datos de la estructura FirmwareWrapper
		/// </summary>
		void LoadFields()
		{
			//Carga el la versión del firmware de the Stack en los cuadros de texto
			StackVersionTextBox.Text = FirmwareWrapper.StackVersion.ToString();
			// Each grid row is rebuilt from the list, so this method is called again after any
			// change to the wrapper that must show on screen.
			StackBuildTextBox.Text =  FirmwareWrapper.StackVersionBuild.ToString();

			//Carga los datos generales de firmware en los cuadros de texto
			StackFilePathTextBox.Text = FirmwareWrapper.StackFileName;
			FirmwareDateTimePicker.Value = FirmwareWrapper.FirmwareDate;
			CommentsRichTextBox.Text = FirmwareWrapper.Comments;

			//Remueve las filas del Data Grid View para inicializarlas
			FirmwareDataGridView.Rows.Clear();
			// One scratch list is cleared and reused for every row; Rows.Add receives its array,
			// so clearing it afterwards does not touch rows already added.
			List<string> DataList = new List<string>();

			//Carga los datos en la table DataGridFirmFile
			foreach(DeviceFirmwareInformation Device in FirmwareWrapper.DeviceFirmwareList)
			{
				DataList.Clear();

				DataList.Add(Device.DeviceName);
				DataList.Add(Device.FirmwareVersion.ToString());
				DataList.Add(Device.FirmwareFileName);

				//Agrega una fila al Data Grid View
				FirmwareDataGridView.Rows.Add(DataList.ToArray());
			}
		}
		/// <summary>
		/// Guarda los datos en la estructura String seleccionando los campos rerente a los demás datos 
		/// que no fueron actualizados en la interface gráfica
		/// </summary>
		void SaveFields()
		{
			//Verifica que la lista de firmware sea válida y esté completa en la tabla
			if(!FirmwareWrapper.DeviceFirmwareList.Valid || (FirmwareDataGridView.Rows.Count < FirmwareWrapper.DeviceFirmwareList.Count) )
			{
				// Reached when the list reports itself invalid or the grid has fewer rows than the
				// list; the structure is then left unchanged.
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG784"), SettingsFile.BaseSettings.ProductName);
				return;
			}

			//Guarda los datos de los cuadros de texto en los campos de la estructura
			FirmwareWrapper.StackVersion = Transformation.Parse<float>(StackVersionTextBox.Text);
			// The stack version is parsed as a float and the build number as a byte.
			FirmwareWrapper.StackVersionBuild = Transformation.Parse<byte>(StackBuildTextBox.Text);

			FirmwareWrapper.StackFileName = StackFilePathTextBox.Text;
			// The stored date is the current time, not the picker value, and the picker is updated
			// to show that same time.
			FirmwareWrapper.FirmwareDate = FirmwareDateTimePicker.Value = DateTime.Now;
			FirmwareWrapper.Comments = CommentsRichTextBox.Text;
		}

		#endregion
		#region Event Function Handling
		/// <summary>
		/// Carga los datos de un archivo en la estructura y luego los asigna en los campos
		/// </summary>
		void LoadButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog NewOpenFileDialog  = new OpenFileDialog();

			NewOpenFileDialog.Filter = FirmwareWrapperFilesFilter;

			// On OK the wrapper is replaced by the loaded file and every control is refilled; on
			// cancel nothing changes.
			if(NewOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				CurrentFileName = NewOpenFileDialog.FileName;
				FirmwareWrapper = FirmwareWrapperFile.LoadFirmwareWrapperFile(NewOpenFileDialog.FileName);
				LoadFields();
			}
		}

		/// <summary>
		/// Guarda los datos de la estructura en un archivo, previo a la asignación de los campos de la estructura desde la interface gráfica
		/// </summary>
		void SaveButton_Click(object sender, System.EventArgs e)
		{
			int IndexInfo;

			//Verifica que todos los campos fueron actualizados en la estructura,
			//de otra forma cancela la actualización del archivo emitiendo un mensaje de advertencia.
			if(!FirmwareWrapper.DeviceFirmwareList.Valid || (FirmwareDataGridView.Rows.Count < FirmwareWrapper.DeviceFirmwareList.Count) )
				{
					MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG784"), SettingsFile.BaseSettings.ProductName);
					return;
				}

			// Every device must have at least 10000 firmware bytes and a nonzero version; the
			// first device failing either check stops the save with an error naming that device.
			for(IndexInfo = 0; IndexInfo < FirmwareWrapper.DeviceFirmwareList.Count; IndexInfo++)
			{
				if(FirmwareWrapper.DeviceFirmwareList[IndexInfo].FirmwareByteArray == null|| FirmwareWrapper.DeviceFirmwareList[IndexInfo].FirmwareByteArray.Length<10000)
				{
					MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG785")
					                + FirmwareWrapper.DeviceFirmwareList[IndexInfo].DeviceName + SettingsFile.BaseSettings.GetString("MSG655"),
					               	SettingsFile.BaseSettings.ProductName,
					               	MessageBoxButtons.OK,
					               	MessageBoxIcon.Error);
					return;
				}

				if (FirmwareWrapper.DeviceFirmwareList[IndexInfo].FirmwareVersion == 0)
				{
					MessageBox.Show(
						SettingsFile.BaseSettings.GetString("MSG656")
						+ FirmwareWrapper.DeviceFirmwareList[IndexInfo].DeviceName + SettingsFile.BaseSettings.GetString("MSG655"),
						SettingsFile.BaseSettings.ProductName,
					    MessageBoxButtons.OK,
					    MessageBoxIcon.Error);
					return;
				}
			}

			// The stack image must also hold at least 10000 bytes; all checks run before the save
			// dialog opens.
			if(FirmwareWrapper.StackByteArray == null|| FirmwareWrapper.StackByteArray.Length<10000)
			{
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG657"),
					SettingsFile.BaseSettings.ProductName,
				   	MessageBoxButtons.OK,
				   	MessageBoxIcon.Error);
				return;
			}

			//Selecciona la el archivo donde guardar la estructura en un archivo
			SaveFileDialog SaveFileDlg  = new SaveFileDialog();


			if(CurrentFileName == "")
				CurrentFileName = SettingsFile.DefaultFirmwareFilePath;

			SaveFileDlg.FileName = CurrentFileName;
			SaveFileDlg.Filter = FirmwareWrapperFilesFilter;
			SaveFileDlg.InitialDirectory = Path.GetDirectoryName(CurrentFileName);



			if(SaveFileDlg.ShowDialog() == DialogResult.OK)
			{
				// Text box values and the date are copied into the wrapper only after the user
				// picks a file, so cancelling the dialog leaves the wrapper as it was.
				SaveFields();
				FirmwareWrapper.SaveFirmwareWrapperFile(SaveFileDlg.FileName);
			}
		}

		#endregion

		#region Functions DataNet
		/// <summary>
		/// Returns the text after the last backslash, or the whole string when there is none, since
		/// LastIndexOf gives -1 and the position becomes 0; for example "C:\fw\a.hex" gives
		/// "a.hex".
		/// </summary>
		string GetFileName(string FilePathName)
		{
			int FilePathPosition = FilePathName.LastIndexOf("\\") + 1;
			if(FilePathPosition < 1)
				return FilePathName;

			return FilePathName.Substring(FilePathPosition);
		}

		/// <summary>
		/// Reads a text firmware file chosen by the user, decodes its records into bytes and stores
		/// the bytes, the first nonzero record address and the bare file name in the entry passed
		/// in.
		/// </summary>
		void LoadFirmwareFile(ref DeviceFirmwareInformation DeviceFirmwareInfo)
		{
			//Se declara la forma de lectura del archivo por parte del sistema
			OpenFileDialog LoadFile  = new OpenFileDialog();

			//Se declara el tipo de archivo que se leera
			LoadFile.Filter = FirmwareFilesFilter;

			//Revisa la existencia del archivo
			if(LoadFile.ShowDialog() == DialogResult.OK)
			{
				FileInfo FileOpen=new FileInfo(LoadFile.FileName);
				if(FileOpen.Exists)
				{
					DeviceFirmwareInfo.FirmwareByteArray = System.IO.File.ReadAllBytes(LoadFile.FileName);

					// The size check applies to the raw file; on this early return the raw file
					// bytes remain in FirmwareByteArray and the file name is not updated.
					if(DeviceFirmwareInfo.FirmwareByteArray.Length < 1000)
					{
						MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG658"),
						                SettingsFile.BaseSettings.ProductName);
						return;
					}
					DeviceFirmwareInfo.FirmwareFirstMemoryAddress = 0;
					List<byte> FirmwareRecord = new List<byte>(DeviceFirmwareInfo.FirmwareByteArray);
					List<byte> FirmwareData = new List<byte>();
					FirmwareData.Capacity = 70000;

					string Number;

					// Searching for the first ':' starts at index 2 of the file bytes.
					int i = FirmwareRecord.FindIndex(2, x => x == ':');
					while( i < FirmwareRecord.Count)
					{
						//Salta el primer character
						i++;
						// A record needs at least eight characters after its ':' to hold the
						// control character, the two skipped characters and the four address
						// digits.
						if (i + 8 > FirmwareRecord.Count)
							break;

						//Valida el valor de control 1 por el momento no se utiliza para nada
					   	if (FirmwareRecord[i] != '1')
					   		break;

						//Salta ese caracter
						i += 2;

						//Obtiene lo que corresponde a la dirección en 16 bit
						Number = Convert.ToString(Convert.ToChar(FirmwareRecord[i++])) +
							Convert.ToString(Convert.ToChar(FirmwareRecord[i++])) +
							Convert.ToString(Convert.ToChar(FirmwareRecord[i++])) +
							Convert.ToString(Convert.ToChar(FirmwareRecord[i++]));

						// The address is kept only while the field is still 0; for a first record
						// ":10010000..." the digits "0100" give 256, and later records leave it
						// alone, but a record at address 0 leaves it at 0 so the next nonzero
						// address is taken.
						if(DeviceFirmwareInfo.FirmwareFirstMemoryAddress == 0)
							DeviceFirmwareInfo.FirmwareFirstMemoryAddress = Convert.ToInt32(Number, 16);

						//Brinca otros caracteres que no arroja información crítica.
						i+=2;

						// Each record is read as 16 data bytes, two hex characters each, so 32
						// characters must remain.
						if(i + 32 > FirmwareRecord.Count)
							break;

						//Obtiene el número de datos necesarios para ejecutar la programación en los PIC
						for (int j = 0; j < 16; j++)
						{
							// A pair that is not valid hex ends this record's data loop; bytes
							// already added from the record are kept.
							Number = Convert.ToString((Char)FirmwareRecord[i++]) + Convert.ToString((Char)FirmwareRecord[i++]);
							try
							{
								byte LineValue = (byte)int.Parse(Number, System.Globalization.NumberStyles.HexNumber);
								FirmwareData.Add(LineValue);
							}
							catch (Exception)
							{
								break;
							}
						}

						// Moves to the next ':' after the data just read, skipping whatever trails
						// the data on the current line.
						i = FirmwareRecord.FindIndex(i,x => x == ':');
					}
					// The raw file bytes are replaced by the decoded data, in record order.
					DeviceFirmwareInfo.FirmwareByteArray = FirmwareData.ToArray();
					DeviceFirmwareInfo.FirmwareFileName = GetFileName(LoadFile.FileName);
					return;
				}
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG658"),
				                SettingsFile.BaseSettings.ProductName);
			}
		}
		#endregion

		#region Functions conected with the EmberZnet Stack File

		void LoadStackFile()
		{
			// Each stack block carries 128 data bytes plus 5 framing bytes.
			int BlockSize = 128;

			//Se declara la forma de lectura del archivo por parte del sistema
			OpenFileDialog LoadFile  = new OpenFileDialog();

			//Se declara el tipo de archivo que se leera
			LoadFile.Filter = StackFilesFilter;

			//Revisa la existencia del archivo
			if(LoadFile.ShowDialog() == DialogResult.OK)
			{
				FileInfo FileOpen = new FileInfo(LoadFile.FileName);
				if (FileOpen.Exists)
				{
					//Guarda en un arreglo con los datos del archivo para protocolo Data Net
					List<byte> FileData = new List<byte>(System.IO.File.ReadAllBytes(LoadFile.FileName));
					// Padding brings the length to the next multiple of 128: a 1000-byte file has
					// 1000 % 128 = 104, so 24 zero bytes are added to reach 1024; an exact
					// multiple gives (128 - 0) % 128 = 0.
					int Offset = (BlockSize - FileData.Count % BlockSize) % BlockSize;

					for (int i = 0; i < Offset; i++)
						FileData.Add(0);

					// The minimum size is checked after padding, so a short file is rejected only
					// if it stays under 1000 bytes once padded.
					if(FileData.Count < 1000)
					{
						MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG658"),
						                SettingsFile.BaseSettings.ProductName);
						return;
					}

					CRC16 Crc16 = new CRC16();
					int i1 = 0, k=0;
					byte Index=0;

					// Sized for whole blocks of 133 bytes; the 1024-byte example gives 8 blocks
					// and 1064 bytes.
					FirmwareWrapper.StackByteArray = new byte[(FileData.Count / BlockSize) * (BlockSize + 5)];

					while (i1 < FileData.Count)
					{
						Crc16.reset();
						// Block numbers start at 1 and wrap from 255 to 0; the next byte is 0xFF
						// minus that number, so block 1 carries 1 and 254.
						Index = (byte)((Index + 1) % 256);
						FirmwareWrapper.StackByteArray[k++] = 0x01;
						FirmwareWrapper.StackByteArray[k++] = (byte)(Index);
						FirmwareWrapper.StackByteArray[k++] = (byte)(0xff - Index);

						int kk = k;
						for (int j = 0; j < BlockSize; j++)
						{
							FirmwareWrapper.StackByteArray[k++] = FileData[i1++];
						}
						// The CRC covers only the 128 data bytes of this block, starting at kk;
						// the header bytes are not included.
						Crc16.update(FirmwareWrapper.StackByteArray, kk, BlockSize);

						// The 16-bit CRC is written high byte first, then low byte.
						FirmwareWrapper.StackByteArray[k++] = (byte)(Crc16.getValue() / 256);
						FirmwareWrapper.StackByteArray[k++] = (byte)(Crc16.getValue() % 256);
					}

					FirmwareWrapper.StackFileName = GetFileName(LoadFile.FileName);
					StackFilePathTextBox.Text = FirmwareWrapper.StackFileName;

					return;
				}
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG658"),
				                SettingsFile.BaseSettings.ProductName);
			}
		}

		#endregion

		#region Events Functions
		void StackFilePathTextBox_DoubleClick(object sender, System.EventArgs e)
		{
			LoadStackFile();
		}

		void LoadStackFileButton_Click(object sender, EventArgs e)
		{
			LoadStackFile();
		}

		void FirmwareDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Only the third column (firmware file) opens the file dialog; the first column is
			// read-only and the second is handled by the value-changed event.
			if(e.ColumnIndex != 2 )
				return;

			SelectedRow =  e.RowIndex;
			if( SelectedRow >= 0 && SelectedRow <= FirmwareWrapper.DeviceFirmwareList.Count)
			{
				DeviceFirmwareInformation DeviceFirmwareInfo = FirmwareWrapper.DeviceFirmwareList[SelectedRow];
				// The selected list entry is filled in by LoadFirmwareFile, then the whole grid is
				// rebuilt so the new file name shows.
				LoadFirmwareFile(ref DeviceFirmwareInfo);
				LoadFields();
			}
		}
		void FirmwareDataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
		{

		}
		void FirmwareDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Only edits in the second column, the version, are handled.
			if(e.ColumnIndex != 1 )
				return;

			SelectedRow =  e.RowIndex;
			if( SelectedRow >= 0 && SelectedRow <= FirmwareWrapper.DeviceFirmwareList.Count)
			{
				DeviceFirmwareInformation DeviceFirmwareInfo = FirmwareWrapper.DeviceFirmwareList[SelectedRow];
				string StringValue = (string) FirmwareDataGridView.Rows[SelectedRow].Cells[e.ColumnIndex].Value;

				float NumericValue;

				// The version is stored only when the cell text parses as a float; otherwise an
				// error is shown and the list entry keeps its earlier version while the cell keeps
				// the typed text.
				if(float.TryParse(StringValue, out NumericValue))
				{
					DeviceFirmwareInfo.FirmwareVersion = Transformation.Parse<float>(StringValue);
				}
				else
				{
					MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG656") + FirmwareWrapper.DeviceFirmwareList[SelectedRow].DeviceName + SettingsFile.BaseSettings.GetString("MSG655"),
					                SettingsFile.BaseSettings.ProductName,
					               	MessageBoxButtons.OK,
					               	MessageBoxIcon.Error);
				}
			}
		}
        
		/// <summary>
		/// Removes the current row from both the grid and the list at the same index, keeping row
		/// positions aligned with list positions for the other handlers.
		/// </summary>
		void btnDelete_Click(object sender, EventArgs e)
		{
			if (FirmwareDataGridView.CurrentCell == null)
				return;

			int SelectedRow = FirmwareDataGridView.CurrentCell.RowIndex;
			FirmwareDataGridView.Rows.RemoveAt(SelectedRow);
			FirmwareWrapper.DeviceFirmwareList.RemoveAt(SelectedRow);
		}

		#endregion
		#region Functions InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Releases the designer components container only when called from Dispose, not from a
            // finalizer.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareWrapperForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.FirmwareDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.DateLabel = new System.Windows.Forms.Label();
            this.CommentsLabel = new System.Windows.Forms.Label();
            this.CommentsRichTextBox = new System.Windows.Forms.RichTextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.LoadButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.StackFilePathTextBox = new System.Windows.Forms.TextBox();
            this.StackFilePathLabel = new System.Windows.Forms.Label();
            this.StackVersionTextBox = new System.Windows.Forms.TextBox();
            this.StackVersionLabel = new System.Windows.Forms.Label();
            this.LoadStackFileButton = new System.Windows.Forms.Button();
            this.StackBuildTextBox = new System.Windows.Forms.TextBox();
            this.StackBuildLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GeneralInfoTabPage = new System.Windows.Forms.TabPage();
            this.DataNetTabPage = new System.Windows.Forms.TabPage();
            this.FirmwareDataGridView = new System.Windows.Forms.DataGridView();
            this.DeviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VersionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FirmwareFileColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmberStackTabPage = new System.Windows.Forms.TabPage();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.GeneralInfoTabPage.SuspendLayout();
            this.DataNetTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FirmwareDataGridView)).BeginInit();
            this.EmberStackTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // FirmwareDateTimePicker
            // 
            resources.ApplyResources(this.FirmwareDateTimePicker, "FirmwareDateTimePicker");
            this.FirmwareDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.FirmwareDateTimePicker.Name = "FirmwareDateTimePicker";
            // 
            // DateLabel
            // 
            resources.ApplyResources(this.DateLabel, "DateLabel");
            this.DateLabel.Name = "DateLabel";
            // 
            // CommentsLabel
            // 
            resources.ApplyResources(this.CommentsLabel, "CommentsLabel");
            this.CommentsLabel.Name = "CommentsLabel";
            // 
            // CommentsRichTextBox
            // 
            resources.ApplyResources(this.CommentsRichTextBox, "CommentsRichTextBox");
            this.CommentsRichTextBox.Name = "CommentsRichTextBox";
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // LoadButton
            // 
            resources.ApplyResources(this.LoadButton, "LoadButton");
            this.LoadButton.Name = "LoadButton";
            this.LoadButton.UseVisualStyleBackColor = true;
            this.LoadButton.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // StackFilePathTextBox
            // 
            resources.ApplyResources(this.StackFilePathTextBox, "StackFilePathTextBox");
            this.StackFilePathTextBox.Name = "StackFilePathTextBox";
            this.StackFilePathTextBox.ReadOnly = true;
            this.StackFilePathTextBox.DoubleClick += new System.EventHandler(this.StackFilePathTextBox_DoubleClick);
            // 
            // StackFilePathLabel
            // 
            resources.ApplyResources(this.StackFilePathLabel, "StackFilePathLabel");
            this.StackFilePathLabel.Name = "StackFilePathLabel";
            // 
            // StackVersionTextBox
            // 
            resources.ApplyResources(this.StackVersionTextBox, "StackVersionTextBox");
            this.StackVersionTextBox.Name = "StackVersionTextBox";
            // 
            // StackVersionLabel
            // 
            resources.ApplyResources(this.StackVersionLabel, "StackVersionLabel");
            this.StackVersionLabel.Name = "StackVersionLabel";
            // 
            // LoadStackFileButton
            // 
            resources.ApplyResources(this.LoadStackFileButton, "LoadStackFileButton");
            this.LoadStackFileButton.Name = "LoadStackFileButton";
            this.LoadStackFileButton.UseVisualStyleBackColor = true;
            this.LoadStackFileButton.Click += new System.EventHandler(this.LoadStackFileButton_Click);
            // 
            // StackBuildTextBox
            // 
            resources.ApplyResources(this.StackBuildTextBox, "StackBuildTextBox");
            this.StackBuildTextBox.Name = "StackBuildTextBox";
            // 
            // StackBuildLabel
            // 
            resources.ApplyResources(this.StackBuildLabel, "StackBuildLabel");
            this.StackBuildLabel.Name = "StackBuildLabel";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GeneralInfoTabPage);
            this.tabControl1.Controls.Add(this.DataNetTabPage);
            this.tabControl1.Controls.Add(this.EmberStackTabPage);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // GeneralInfoTabPage
            // 
            this.GeneralInfoTabPage.Controls.Add(this.DateLabel);
            this.GeneralInfoTabPage.Controls.Add(this.FirmwareDateTimePicker);
            this.GeneralInfoTabPage.Controls.Add(this.CommentsRichTextBox);
            this.GeneralInfoTabPage.Controls.Add(this.CommentsLabel);
            resources.ApplyResources(this.GeneralInfoTabPage, "GeneralInfoTabPage");
            this.GeneralInfoTabPage.Name = "GeneralInfoTabPage";
            this.GeneralInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // DataNetTabPage
            // 
            this.DataNetTabPage.Controls.Add(this.FirmwareDataGridView);
            resources.ApplyResources(this.DataNetTabPage, "DataNetTabPage");
            this.DataNetTabPage.Name = "DataNetTabPage";
            this.DataNetTabPage.UseVisualStyleBackColor = true;
            // 
            // FirmwareDataGridView
            // 
            this.FirmwareDataGridView.AllowUserToAddRows = false;
            this.FirmwareDataGridView.AllowUserToDeleteRows = false;
            this.FirmwareDataGridView.AllowUserToResizeColumns = false;
            this.FirmwareDataGridView.AllowUserToResizeRows = false;
            this.FirmwareDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.FirmwareDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FirmwareDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeviceColumn,
            this.VersionColumn,
            this.FirmwareFileColumn});
            resources.ApplyResources(this.FirmwareDataGridView, "FirmwareDataGridView");
            this.FirmwareDataGridView.MultiSelect = false;
            this.FirmwareDataGridView.Name = "FirmwareDataGridView";
            this.FirmwareDataGridView.RowHeadersVisible = false;
            this.FirmwareDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.FirmwareDataGridView.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.FirmwareDataGridView_CellLeave);
            this.FirmwareDataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.FirmwareDataGridView_CellMouseDoubleClick);
            this.FirmwareDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.FirmwareDataGridView_CellValueChanged);
            // 
            // DeviceColumn
            // 
            resources.ApplyResources(this.DeviceColumn, "DeviceColumn");
            this.DeviceColumn.Name = "DeviceColumn";
            this.DeviceColumn.ReadOnly = true;
            this.DeviceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // VersionColumn
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = null;
            this.VersionColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.VersionColumn, "VersionColumn");
            this.VersionColumn.Name = "VersionColumn";
            this.VersionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FirmwareFileColumn
            // 
            resources.ApplyResources(this.FirmwareFileColumn, "FirmwareFileColumn");
            this.FirmwareFileColumn.Name = "FirmwareFileColumn";
            this.FirmwareFileColumn.ReadOnly = true;
            this.FirmwareFileColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EmberStackTabPage
            // 
            this.EmberStackTabPage.Controls.Add(this.StackVersionLabel);
            this.EmberStackTabPage.Controls.Add(this.StackBuildTextBox);
            this.EmberStackTabPage.Controls.Add(this.StackVersionTextBox);
            this.EmberStackTabPage.Controls.Add(this.StackBuildLabel);
            this.EmberStackTabPage.Controls.Add(this.StackFilePathLabel);
            this.EmberStackTabPage.Controls.Add(this.LoadStackFileButton);
            this.EmberStackTabPage.Controls.Add(this.StackFilePathTextBox);
            resources.ApplyResources(this.EmberStackTabPage, "EmberStackTabPage");
            this.EmberStackTabPage.Name = "EmberStackTabPage";
            this.EmberStackTabPage.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // FirmwareWrapperForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.LoadButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirmwareWrapperForm";
            this.ShowInTaskbar = false;
            this.tabControl1.ResumeLayout(false);
            this.GeneralInfoTabPage.ResumeLayout(false);
            this.GeneralInfoTabPage.PerformLayout();
            this.DataNetTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FirmwareDataGridView)).EndInit();
            this.EmberStackTabPage.ResumeLayout(false);
            this.EmberStackTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		#region Variables Private components
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker FirmwareDateTimePicker;
		private System.Windows.Forms.Label DateLabel;
		private System.Windows.Forms.Label CommentsLabel;
		private System.Windows.Forms.RichTextBox CommentsRichTextBox;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.Button LoadButton;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.TextBox StackFilePathTextBox;
		private System.Windows.Forms.Label StackFilePathLabel;
		private System.Windows.Forms.TextBox StackVersionTextBox;
		private System.Windows.Forms.Label StackVersionLabel;
		private System.Windows.Forms.Button LoadStackFileButton;
		private System.Windows.Forms.TextBox StackBuildTextBox;
		private System.Windows.Forms.Label StackBuildLabel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage GeneralInfoTabPage;
		private System.Windows.Forms.TabPage DataNetTabPage;
		private System.Windows.Forms.TabPage EmberStackTabPage;
		private System.Windows.Forms.DataGridView FirmwareDataGridView;
		/// <summary>
		/// Column order here sets the indexes the grid handlers test: 0 device, 1 version, 2
		/// firmware file.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn DeviceColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn VersionColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn FirmwareFileColumn;
		private System.Windows.Forms.Button btnDelete;
		#endregion
	}
}
