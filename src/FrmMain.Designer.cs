namespace Alpha.Contable.InsertaCAE
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.btn_buscarArchivo = new System.Windows.Forms.Button();
            this.txtPathXML = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_insertarCAE = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lbl_PtoVenta = new System.Windows.Forms.Label();
            this.lblFechaProceso = new System.Windows.Forms.Label();
            this.lbl_Vencimiento = new System.Windows.Forms.Label();
            this.lblCAE = new System.Windows.Forms.Label();
            this.lbl_NumeroFactura = new System.Windows.Forms.Label();
            this.lb_comprobanteID = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_buscarArchivo
            // 
            this.btn_buscarArchivo.BackColor = System.Drawing.Color.White;
            this.btn_buscarArchivo.Location = new System.Drawing.Point(135, 56);
            this.btn_buscarArchivo.Name = "btn_buscarArchivo";
            this.btn_buscarArchivo.Size = new System.Drawing.Size(109, 35);
            this.btn_buscarArchivo.TabIndex = 0;
            this.btn_buscarArchivo.Text = "Buscar archivo";
            this.btn_buscarArchivo.UseVisualStyleBackColor = false;
            this.btn_buscarArchivo.Click += new System.EventHandler(this.btn_buscarArchivo_Click);
            // 
            // txtPathXML
            // 
            this.txtPathXML.Location = new System.Drawing.Point(24, 30);
            this.txtPathXML.Name = "txtPathXML";
            this.txtPathXML.ReadOnly = true;
            this.txtPathXML.Size = new System.Drawing.Size(345, 20);
            this.txtPathXML.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPathXML);
            this.groupBox1.Controls.Add(this.btn_buscarArchivo);
            this.groupBox1.Location = new System.Drawing.Point(15, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(387, 100);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1 - Buscar el xml RespuestaConsulta";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btn_insertarCAE);
            this.groupBox3.Location = new System.Drawing.Point(15, 400);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(387, 83);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "2 - Confirmar operacion";
            // 
            // btn_insertarCAE
            // 
            this.btn_insertarCAE.BackColor = System.Drawing.Color.White;
            this.btn_insertarCAE.Location = new System.Drawing.Point(135, 37);
            this.btn_insertarCAE.Name = "btn_insertarCAE";
            this.btn_insertarCAE.Size = new System.Drawing.Size(109, 35);
            this.btn_insertarCAE.TabIndex = 0;
            this.btn_insertarCAE.Text = "Insertar CAE";
            this.btn_insertarCAE.UseVisualStyleBackColor = false;
            this.btn_insertarCAE.Click += new System.EventHandler(this.btn_insertarCAE_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lb_comprobanteID);
            this.groupBox4.Controls.Add(this.lbl_NumeroFactura);
            this.groupBox4.Controls.Add(this.lbl_PtoVenta);
            this.groupBox4.Controls.Add(this.lblFechaProceso);
            this.groupBox4.Controls.Add(this.lbl_Vencimiento);
            this.groupBox4.Controls.Add(this.lblCAE);
            this.groupBox4.Location = new System.Drawing.Point(15, 118);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(387, 276);
            this.groupBox4.TabIndex = 24;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Lectura obtenida del XML";
            // 
            // lbl_PtoVenta
            // 
            this.lbl_PtoVenta.AutoSize = true;
            this.lbl_PtoVenta.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PtoVenta.Location = new System.Drawing.Point(18, 202);
            this.lbl_PtoVenta.Name = "lbl_PtoVenta";
            this.lbl_PtoVenta.Size = new System.Drawing.Size(118, 17);
            this.lbl_PtoVenta.TabIndex = 3;
            this.lbl_PtoVenta.Text = "Punto de venta";
            // 
            // lblFechaProceso
            // 
            this.lblFechaProceso.AutoSize = true;
            this.lblFechaProceso.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFechaProceso.Location = new System.Drawing.Point(18, 159);
            this.lblFechaProceso.Name = "lblFechaProceso";
            this.lblFechaProceso.Size = new System.Drawing.Size(115, 17);
            this.lblFechaProceso.TabIndex = 2;
            this.lblFechaProceso.Text = "Fecha proceso";
            // 
            // lbl_Vencimiento
            // 
            this.lbl_Vencimiento.AutoSize = true;
            this.lbl_Vencimiento.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Vencimiento.Location = new System.Drawing.Point(18, 116);
            this.lbl_Vencimiento.Name = "lbl_Vencimiento";
            this.lbl_Vencimiento.Size = new System.Drawing.Size(96, 17);
            this.lbl_Vencimiento.TabIndex = 1;
            this.lbl_Vencimiento.Text = "Vencimiento";
            // 
            // lblCAE
            // 
            this.lblCAE.AutoSize = true;
            this.lblCAE.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCAE.Location = new System.Drawing.Point(18, 73);
            this.lblCAE.Name = "lblCAE";
            this.lblCAE.Size = new System.Drawing.Size(38, 17);
            this.lblCAE.TabIndex = 0;
            this.lblCAE.Text = "CAE";
            // 
            // lbl_NumeroFactura
            // 
            this.lbl_NumeroFactura.AutoSize = true;
            this.lbl_NumeroFactura.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NumeroFactura.Location = new System.Drawing.Point(18, 30);
            this.lbl_NumeroFactura.Name = "lbl_NumeroFactura";
            this.lbl_NumeroFactura.Size = new System.Drawing.Size(99, 17);
            this.lbl_NumeroFactura.TabIndex = 4;
            this.lbl_NumeroFactura.Text = "Nro. Factura";
            // 
            // lb_comprobanteID
            // 
            this.lb_comprobanteID.AutoSize = true;
            this.lb_comprobanteID.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_comprobanteID.Location = new System.Drawing.Point(18, 245);
            this.lb_comprobanteID.Name = "lb_comprobanteID";
            this.lb_comprobanteID.Size = new System.Drawing.Size(124, 17);
            this.lb_comprobanteID.TabIndex = 5;
            this.lb_comprobanteID.Text = "Comprobante ID";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 495);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Insertar CAE manualmente";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_buscarArchivo;
        private System.Windows.Forms.TextBox txtPathXML;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btn_insertarCAE;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblCAE;
        private System.Windows.Forms.Label lbl_PtoVenta;
        private System.Windows.Forms.Label lblFechaProceso;
        private System.Windows.Forms.Label lbl_Vencimiento;
        private System.Windows.Forms.Label lbl_NumeroFactura;
        private System.Windows.Forms.Label lb_comprobanteID;
    }
}
