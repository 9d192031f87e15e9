-- WelroRia database schema, seed data and stored functions (MariaDB; idempotent: mysql -uroot < schema.sql)
SET NAMES utf8mb4;
SET SESSION sql_mode='NO_ENGINE_SUBSTITUTION';
CREATE DATABASE IF NOT EXISTS welroria CHARACTER SET utf8mb4;
USE welroria;
SET SESSION default_storage_engine=InnoDB;
CREATE USER IF NOT EXISTS 'welroria'@'localhost' IDENTIFIED BY 'welroria';
CREATE USER IF NOT EXISTS 'welroria'@'127.0.0.1' IDENTIFIED BY 'welroria';
GRANT ALL PRIVILEGES ON welroria.* TO 'welroria'@'localhost';
GRANT ALL PRIVILEGES ON welroria.* TO 'welroria'@'127.0.0.1';
GRANT SELECT ON mysql.proc TO 'welroria'@'localhost';
GRANT SELECT ON mysql.proc TO 'welroria'@'127.0.0.1';

CREATE TABLE IF NOT EXISTS usuarios (
usuario VARCHAR(30) PRIMARY KEY, pass CHAR(32) DEFAULT '', nombre VARCHAR(100) DEFAULT '',
impresora_ticket VARCHAR(255) DEFAULT '', impresora_laser VARCHAR(255) DEFAULT '',
fecha_alta DATE, estatus TINYINT NOT NULL DEFAULT 0, ultima_notifi_leida INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS modulos_sistema (
moduloid INT PRIMARY KEY, titulo VARCHAR(50) DEFAULT '', descripcion VARCHAR(150) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS permisos (
permisoid INT PRIMARY KEY, descripcion VARCHAR(100) DEFAULT '', tipo VARCHAR(20) DEFAULT '',
moduloid INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS usuarios_permisos (
usuario VARCHAR(30) NOT NULL, permisoid INT NOT NULL, PRIMARY KEY (usuario, permisoid)
);
CREATE TABLE IF NOT EXISTS notificaciones (
id INT AUTO_INCREMENT PRIMARY KEY, mensaje TEXT, fecha DATETIME, tipo TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS ticket (
ticketid INT AUTO_INCREMENT PRIMARY KEY, tipo TINYINT NOT NULL, linea VARCHAR(60) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS parametros (
parametroid INT PRIMARY KEY DEFAULT 1,
venta_sin_existencia TINYINT NOT NULL DEFAULT 0, descuento_en_ticket TINYINT NOT NULL DEFAULT 1,
encabezado_linea1 VARCHAR(60) DEFAULT '', encabezado_linea2 VARCHAR(60) DEFAULT '',
encabezado_linea3 VARCHAR(60) DEFAULT '', encabezado_linea4 VARCHAR(60) DEFAULT '',
encabezado_linea5 VARCHAR(60) DEFAULT '', pie_linea1 VARCHAR(60) DEFAULT '',
pie_linea2 VARCHAR(60) DEFAULT '', pie_linea3 VARCHAR(60) DEFAULT '',
registro VARBINARY(255), id_producto VARBINARY(255),
tres_digitos TINYINT NOT NULL DEFAULT 0, porcentaje_utilidad DECIMAL(5,2) NOT NULL DEFAULT 30,
ver_notificaciones TINYINT NOT NULL DEFAULT 1, ver_avisos TINYINT NOT NULL DEFAULT 0,
facturacion TINYINT NOT NULL DEFAULT 0, facturacion_imprimir_parametros_ticket TINYINT NOT NULL DEFAULT 0,
recargas_disponibles TINYINT NOT NULL DEFAULT 0, cambio_en_vales TINYINT NOT NULL DEFAULT 0,
cambio_en_tarjeta TINYINT NOT NULL DEFAULT 0, redondear_50_cent TINYINT NOT NULL DEFAULT 0,
pesaje_avanzado TINYINT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS parametros_comercio (
PK_comercio INT PRIMARY KEY, urlWS VARCHAR(255) DEFAULT '', usuario VARCHAR(50) DEFAULT '',
password VARCHAR(100) DEFAULT '', no_comercio INT NOT NULL DEFAULT 0, no_sucursal INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS parametros_recargas (
id INT PRIMARY KEY DEFAULT 1, url VARCHAR(255) DEFAULT '', codigo_dispositivo VARCHAR(50) DEFAULT '',
password VARCHAR(100) DEFAULT '', id_distribuidor VARCHAR(50) DEFAULT '',
numero_serie VARCHAR(50) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS parametros_tienda (
PK_tienda INT PRIMARY KEY, nombre VARCHAR(100) DEFAULT '', direccion VARCHAR(200) DEFAULT '',
pk_estado INT, telefono VARCHAR(30) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS folios_factura (
PK_folio_factura INT AUTO_INCREMENT PRIMARY KEY, folio VARCHAR(40) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS cat_estados (pk_estado INT PRIMARY KEY, nombre VARCHAR(60) DEFAULT '');
CREATE TABLE IF NOT EXISTS cat_metodo_pago (
PK_metodo_pago INT PRIMARY KEY, descripcion VARCHAR(60) DEFAULT ''
);

CREATE TABLE IF NOT EXISTS departamentos (departamento VARCHAR(50) PRIMARY KEY);
CREATE TABLE IF NOT EXISTS cat_tipo_producto (
c_ClaveProdServ INT PRIMARY KEY, descripcion VARCHAR(255) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS cat_unidades (c_ClaveUnidad VARCHAR(3) PRIMARY KEY, Nombre VARCHAR(100) DEFAULT '');
CREATE TABLE IF NOT EXISTS cat_impuestos (
PK_impuesto INT AUTO_INCREMENT PRIMARY KEY, descripcion VARCHAR(50) DEFAULT '',
porcentaje DECIMAL(5,2) NOT NULL DEFAULT 0, estatus TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS se_vende_por (se_vende_por TINYINT PRIMARY KEY, descripcion VARCHAR(30) DEFAULT '');
CREATE TABLE IF NOT EXISTS tipos_movimientos (
tipo_movimientoid INT PRIMARY KEY, descripcion VARCHAR(50) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS productos (
productoid VARCHAR(30) PRIMARY KEY, descripcion VARCHAR(150) DEFAULT '',
se_vende_por TINYINT NOT NULL DEFAULT 0, precio DECIMAL(12,2) NOT NULL DEFAULT 0, costo DECIMAL(12,2) NOT NULL DEFAULT 0,
utiliza_inventario TINYINT NOT NULL DEFAULT 1, stock DECIMAL(12,3) NOT NULL DEFAULT 0,
existencia DECIMAL(12,3) NOT NULL DEFAULT 0, departamento VARCHAR(50) NOT NULL DEFAULT 'OTRO', fecha_alta DATE,
estatus TINYINT NOT NULL DEFAULT 1, imagen MEDIUMTEXT, tipo_producto INT NOT NULL DEFAULT 1010101,
tipo_unidad VARCHAR(3) NOT NULL DEFAULT 'H87', KEY (departamento)
);
CREATE TABLE IF NOT EXISTS precio_mayoreo (
productoid VARCHAR(30) NOT NULL, mas_de DECIMAL(12,3) NOT NULL DEFAULT 0, precio DECIMAL(12,2) NOT NULL DEFAULT 0,
KEY (productoid)
);
CREATE TABLE IF NOT EXISTS productos_impuestos (
PK_producto_impuesto INT AUTO_INCREMENT PRIMARY KEY, productoid VARCHAR(30) NOT NULL, fk_impuesto INT NOT NULL,
KEY (productoid)
);
CREATE TABLE IF NOT EXISTS compensaciones (
compensacionid INT AUTO_INCREMENT PRIMARY KEY, tipo_movimientoid INT NOT NULL, productoid VARCHAR(30) NOT NULL,
se_agrego TINYINT NOT NULL DEFAULT 1, cantidad DECIMAL(12,3) NOT NULL DEFAULT 0, costo DECIMAL(12,2),
fecha DATETIME, comentario VARCHAR(255), usuario VARCHAR(30) DEFAULT '', KEY (productoid), KEY (fecha)
);

CREATE TABLE IF NOT EXISTS cortes (
corteid INT AUTO_INCREMENT PRIMARY KEY, usuario VARCHAR(30) NOT NULL, fecha_apertura DATETIME,
fecha_cierre DATETIME NOT NULL DEFAULT '0000-00-00 00:00:00', estado TINYINT NOT NULL DEFAULT 0,
usuario_cerro VARCHAR(30), KEY (usuario, estado)
);
CREATE TABLE IF NOT EXISTS entradas_caja (
entrada_cajaid INT AUTO_INCREMENT PRIMARY KEY, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0, corteid INT,
comentario VARCHAR(255) DEFAULT '', fecha DATETIME, KEY (corteid)
);
CREATE TABLE IF NOT EXISTS salidas_caja (
salida_cajaid INT AUTO_INCREMENT PRIMARY KEY, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0, corteid INT,
comentario VARCHAR(255) DEFAULT '', fecha DATETIME, KEY (corteid)
);
CREATE TABLE IF NOT EXISTS clientes (
clienteid INT AUTO_INCREMENT PRIMARY KEY, nombre VARCHAR(100) DEFAULT '', rfc VARCHAR(13) DEFAULT '',
direccion VARCHAR(200) DEFAULT '', telefono VARCHAR(30) DEFAULT '', email VARCHAR(100) DEFAULT '',
limite_credito DECIMAL(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ventas (
ventaid INT AUTO_INCREMENT PRIMARY KEY, corteid INT NOT NULL, clienteid INT,
total DECIMAL(12,2) NOT NULL DEFAULT 0, cambio DECIMAL(12,2) NOT NULL DEFAULT 0,
fecha DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, estatus TINYINT NOT NULL DEFAULT 0, credito TINYINT NOT NULL DEFAULT 0,
pagada TINYINT NOT NULL DEFAULT 0, factura TINYINT NOT NULL DEFAULT 0, KEY (corteid), KEY (clienteid), KEY (fecha)
);
CREATE TABLE IF NOT EXISTS ventas_productos (
venta_productoid INT AUTO_INCREMENT PRIMARY KEY, ventaid INT NOT NULL, productoid VARCHAR(30) NOT NULL,
cantidad DECIMAL(12,3) NOT NULL DEFAULT 0, precio DECIMAL(12,2) NOT NULL DEFAULT 0, descuento DECIMAL(12,2) NOT NULL DEFAULT 0,
pz DECIMAL(12,3) NOT NULL DEFAULT 0, tipo_unidad VARCHAR(10) DEFAULT '', peso_tara DECIMAL(12,3) NOT NULL DEFAULT 0,
KEY (ventaid), KEY (productoid)
);
CREATE TABLE IF NOT EXISTS ventas_productos_servicios (
id INT PRIMARY KEY, servicio VARCHAR(100) DEFAULT '', telefono VARCHAR(30) DEFAULT '',
id_tx VARCHAR(50) DEFAULT '', num_autorizacion VARCHAR(50) DEFAULT '',
comision DECIMAL(12,2) NOT NULL DEFAULT 0, referencia VARCHAR(60) DEFAULT '',
monto DECIMAL(12,2) NOT NULL DEFAULT 0, nombre_producto VARCHAR(100) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS ventas_efectivo (ventaid INT PRIMARY KEY, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS ventas_tarjetas (
id INT AUTO_INCREMENT PRIMARY KEY, ventaid INT NOT NULL, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0,
referencia VARCHAR(60) DEFAULT '', KEY (ventaid)
);
CREATE TABLE IF NOT EXISTS ventas_vales (
id INT AUTO_INCREMENT PRIMARY KEY, ventaid INT NOT NULL, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0,
referencia VARCHAR(60) DEFAULT '', KEY (ventaid)
);
CREATE TABLE IF NOT EXISTS ventas_canceladas (
ventaid INT PRIMARY KEY, corteid INT NOT NULL, fecha DATETIME, usuario VARCHAR(30) DEFAULT '', KEY (corteid)
);
CREATE TABLE IF NOT EXISTS ventas_devoluciones (
id INT AUTO_INCREMENT PRIMARY KEY, ventaid INT NOT NULL, productoid VARCHAR(30) NOT NULL,
cantidad DECIMAL(12,3) NOT NULL DEFAULT 0, precio DECIMAL(12,2) NOT NULL DEFAULT 0, fecha DATETIME,
usuario VARCHAR(30) DEFAULT '', corteid INT, KEY (ventaid), KEY (corteid)
);
CREATE TABLE IF NOT EXISTS ventas_pendientes (
venta_pendienteid INT AUTO_INCREMENT PRIMARY KEY, referencia VARCHAR(60) DEFAULT '', fecha DATETIME,
usuario VARCHAR(30) DEFAULT ''
);
CREATE TABLE IF NOT EXISTS ventas_pendientes_codigos (
venta_pendienteid INT NOT NULL, productoid VARCHAR(30) NOT NULL, precio DECIMAL(12,2) NOT NULL DEFAULT 0,
cantidad DECIMAL(12,3) NOT NULL DEFAULT 0, KEY (venta_pendienteid)
);
CREATE TABLE IF NOT EXISTS ventas_producto_impuesto (
PK_venta_impuesto INT AUTO_INCREMENT PRIMARY KEY, venta_productoid INT NOT NULL, fk_impuesto INT NOT NULL,
impuesto DECIMAL(12,4) NOT NULL DEFAULT 0, KEY (venta_productoid)
);

CREATE TABLE IF NOT EXISTS abonos (
abonoid INT AUTO_INCREMENT PRIMARY KEY, total DECIMAL(12,2) NOT NULL DEFAULT 0, cambio DECIMAL(12,2) NOT NULL DEFAULT 0,
fecha DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, corteid INT NOT NULL, estatus TINYINT NOT NULL DEFAULT 0, KEY (corteid)
);
CREATE TABLE IF NOT EXISTS abonos_ventas (
abonoid INT NOT NULL, ventaid INT NOT NULL, total DECIMAL(12,2) NOT NULL DEFAULT 0, PRIMARY KEY (abonoid, ventaid),
KEY (ventaid)
);
CREATE TABLE IF NOT EXISTS abonos_tarjetas (
id INT AUTO_INCREMENT PRIMARY KEY, abonoid INT NOT NULL, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0,
referencia VARCHAR(60) DEFAULT '', KEY (abonoid)
);
CREATE TABLE IF NOT EXISTS abonos_vales (
id INT AUTO_INCREMENT PRIMARY KEY, abonoid INT NOT NULL, cantidad DECIMAL(12,2) NOT NULL DEFAULT 0,
referencia VARCHAR(60) DEFAULT '', KEY (abonoid)
);
CREATE TABLE IF NOT EXISTS abonos_cancelados (
abonoid INT PRIMARY KEY, corteid INT NOT NULL, usuario VARCHAR(30) DEFAULT '', fecha DATETIME, KEY (corteid)
);
CREATE TABLE IF NOT EXISTS abonos_devoluciones (
id INT AUTO_INCREMENT PRIMARY KEY, abonoid INT NOT NULL, ventaid INT, total DECIMAL(12,2) NOT NULL DEFAULT 0,
fecha DATETIME, corteid INT, usuario VARCHAR(30) DEFAULT '', KEY (abonoid), KEY (corteid)
);

INSERT IGNORE INTO usuarios (usuario,pass,nombre,impresora_ticket,impresora_laser,fecha_alta,estatus,ultima_notifi_leida)
VALUES ('admin',MD5('admin'),'Administrador','/tmp/welroria-ticket.txt','',CURDATE(),0,0);
INSERT IGNORE INTO modulos_sistema VALUES (1,'CAJA','Ventas, devoluciones y cortes de caja'),
(2,'PRODUCTOS','Alta y modificación de productos'),(3,'INVENTARIO','Existencias, ajustes y mermas'),
(4,'CLIENTES','Clientes, créditos y abonos'),(5,'REPORTES','Reportes de ventas, cortes e inventario'),
(6,'AJUSTES','Usuarios, ticket y configuración');
INSERT IGNORE INTO permisos VALUES (1,'Caja','MENU',1),(10,'Alta de productos','MENU',2),(11,'Crear e importar productos','ACCION',2),
(12,'Modificar productos','ACCION',2),(13,'Modificar precios','ACCION',2),(14,'Inventario','MENU',3),(17,'Clientes','MENU',4),
(22,'Reportes','MENU',5),(23,'Usuarios','MENU',6),(25,'Formato del ticket','MENU',6),
(27,'Importar productos y base de datos','MENU',6),(28,'Configuración','MENU',6);
INSERT IGNORE INTO tipos_movimientos VALUES (1,'COMPRA'),(2,'AJUSTE'),(3,'ALTA DE PRODUCTO'),(4,'MERMA');
INSERT IGNORE INTO se_vende_por VALUES (0,'PIEZA'),(1,'KILOGRAMO');
INSERT INTO ticket (ticketid,tipo,linea) SELECT * FROM (SELECT 1 a,1 b,'MI TIENDA' c UNION ALL SELECT 2,1,'SUCURSAL MATRIZ'
UNION ALL SELECT 3,2,'GRACIAS POR SU PREFERENCIA' UNION ALL SELECT 4,3,'GRACIAS POR SU ABONO'
UNION ALL SELECT 5,4,'GRACIAS POR SU PREFERENCIA') t WHERE NOT EXISTS (SELECT 1 FROM ticket);
INSERT IGNORE INTO cat_impuestos VALUES (1,'IVA',16.00,1);
INSERT IGNORE INTO cat_tipo_producto VALUES (1010101,'No existe en el catálogo');
INSERT IGNORE INTO cat_unidades VALUES ('H87','Pieza'),('KGM','Kilogramo');
INSERT IGNORE INTO departamentos VALUES ('OTRO');
INSERT IGNORE INTO productos (productoid,descripcion,utiliza_inventario,tipo_producto,tipo_unidad,departamento,precio,costo,fecha_alta)
VALUES ('REC','RECARGAS Y PAGOS DE SERVICIOS',0,1010101,'H87','OTRO',0,0,CURDATE());
INSERT IGNORE INTO parametros (parametroid,venta_sin_existencia,descuento_en_ticket,tres_digitos,porcentaje_utilidad,
ver_notificaciones,ver_avisos) VALUES (1,0,1,0,30,1,0);
INSERT IGNORE INTO parametros_comercio VALUES (1,'http://127.0.0.1:8091','usuario','password',1,1);
INSERT IGNORE INTO parametros_recargas VALUES (1,'http://127.0.0.1:8092','DISP01','pass01','1','SERIE01');
INSERT IGNORE INTO parametros_tienda (PK_tienda,nombre) VALUES (1,'MI TIENDA');
INSERT IGNORE INTO cat_estados VALUES (1,'Aguascalientes'),(2,'Baja California'),(9,'Ciudad de México'),
(11,'Guanajuato'),(14,'Jalisco'),(15,'México'),(19,'Nuevo León'),(21,'Puebla');
INSERT IGNORE INTO cat_metodo_pago VALUES (1,'EFECTIVO'),(2,'TARJETA'),(3,'VALES');

DELIMITER $$
-- abrir_caja: opens the user's shift if none is open; 0=an open shift exists, 1=unknown or blocked user
CREATE OR REPLACE FUNCTION abrir_caja(p_usuario VARCHAR(30)) RETURNS INT MODIFIES SQL DATA
BEGIN
  DECLARE v_est INT DEFAULT NULL;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_est=NULL;
  SELECT estatus INTO v_est FROM usuarios WHERE usuario=p_usuario FOR UPDATE;
  IF v_est IS NULL OR v_est<>0 THEN RETURN 1; END IF;
  IF NOT EXISTS (SELECT 1 FROM cortes WHERE usuario=p_usuario AND estado=0) THEN
    INSERT INTO cortes (usuario, fecha_apertura, fecha_cierre, estado) VALUES (p_usuario, NOW(), '0000-00-00 00:00:00', 0);
  END IF;
  RETURN 0;
END$$
-- adeudoVenta: sale total minus its active payments (0 for an unknown sale)
CREATE OR REPLACE FUNCTION adeudoVenta(p_ventaid INT) RETURNS DECIMAL(12,2) READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT total FROM ventas WHERE ventaid=p_ventaid), 0)
    - IFNULL((SELECT SUM(av.total) FROM abonos_ventas av JOIN abonos a ON a.abonoid=av.abonoid
              WHERE av.ventaid=p_ventaid AND a.estatus=0), 0);
END$$
-- adeudoCliente: debt of the customer's active credit sales net of active payments
CREATE OR REPLACE FUNCTION adeudoCliente(p_clienteid INT) RETURNS DECIMAL(12,2) READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT SUM(v.total) FROM ventas v WHERE v.clienteid=p_clienteid AND v.credito=1 AND v.estatus=0), 0)
    - IFNULL((SELECT SUM(av.total) FROM abonos_ventas av JOIN abonos a ON a.abonoid=av.abonoid
              JOIN ventas v ON v.ventaid=av.ventaid
              WHERE v.clienteid=p_clienteid AND v.credito=1 AND v.estatus=0 AND a.estatus=0), 0);
END$$
-- devolverAbonoVenta: gives back p_total of a payment's part on one sale in the user's shift; 1 ok, 0 refused
CREATE OR REPLACE FUNCTION devolverAbonoVenta(p_abonoid INT, p_ventaid INT, p_total DECIMAL(12,2), p_usuario VARCHAR(30))
RETURNS INT MODIFIES SQL DATA
BEGIN
  IF p_total IS NULL OR p_total<=0 OR NOT EXISTS (SELECT 1 FROM abonos_ventas av JOIN abonos a ON a.abonoid=av.abonoid
     WHERE av.abonoid=p_abonoid AND av.ventaid=p_ventaid AND a.estatus=0 AND av.total>=p_total) THEN RETURN 0; END IF;
  IF abrir_caja(p_usuario)<>0 THEN RETURN 0; END IF;
  UPDATE abonos_ventas av JOIN abonos a ON a.abonoid=av.abonoid SET av.total=av.total - p_total
    WHERE av.abonoid=p_abonoid AND av.ventaid=p_ventaid AND a.estatus=0 AND av.total>=p_total;
  IF ROW_COUNT()=0 THEN RETURN 0; END IF;
  UPDATE abonos SET total=total - p_total WHERE abonoid=p_abonoid;
  INSERT INTO abonos_devoluciones (abonoid, ventaid, total, fecha, corteid, usuario) VALUES (p_abonoid, p_ventaid, p_total,
    NOW(), (SELECT corteid FROM cortes WHERE usuario=p_usuario AND estado=0 LIMIT 1), p_usuario);
  UPDATE ventas SET pagada=0 WHERE ventaid=p_ventaid AND estatus=0;
  RETURN 1;
END$$
-- eliminar_venta: cancels a sale in the canceller's shift, restocks, refunds its payments; 1 ok, 0 unknown/refused, 2 already cancelled
CREATE OR REPLACE FUNCTION eliminar_venta(p_ventaid INT, p_usuario VARCHAR(30)) RETURNS INT MODIFIES SQL DATA
BEGIN
  DECLARE v_est INT; DECLARE v_ab INT; DECLARE v_t DECIMAL(12,2);
  SET v_est=(SELECT estatus FROM ventas WHERE ventaid=p_ventaid);
  IF v_est IS NULL THEN RETURN 0; END IF;
  IF v_est<>0 THEN RETURN 2; END IF;
  IF abrir_caja(p_usuario)<>0 THEN RETURN 0; END IF;
  UPDATE ventas SET estatus=1 WHERE ventaid=p_ventaid AND estatus=0;
  IF ROW_COUNT()=0 THEN RETURN 2; END IF;
  INSERT INTO ventas_canceladas (ventaid, corteid, fecha, usuario)
    VALUES (p_ventaid, (SELECT corteid FROM cortes WHERE usuario=p_usuario AND estado=0 LIMIT 1), NOW(), p_usuario)
    ON DUPLICATE KEY UPDATE corteid=VALUES(corteid), fecha=VALUES(fecha), usuario=VALUES(usuario);
  UPDATE productos p JOIN (SELECT productoid, SUM(cantidad) AS c FROM ventas_productos WHERE ventaid=p_ventaid
    GROUP BY productoid) x ON x.productoid=p.productoid SET p.existencia=p.existencia + x.c WHERE p.utiliza_inventario=1;
  refund: LOOP
    SET v_ab=(SELECT av.abonoid FROM abonos_ventas av JOIN abonos a ON a.abonoid=av.abonoid
                WHERE av.ventaid=p_ventaid AND a.estatus=0 AND av.total>0 ORDER BY av.abonoid LIMIT 1);
    IF v_ab IS NULL THEN LEAVE refund; END IF;
    SET v_t=(SELECT total FROM abonos_ventas WHERE abonoid=v_ab AND ventaid=p_ventaid);
    IF devolverAbonoVenta(v_ab, p_ventaid, v_t, p_usuario)=0 THEN LEAVE refund; END IF;
  END LOOP;
  RETURN 1;
END$$
-- devolucion_producto: returns part of a sale line in the returner's shift, restocks, refunds overpaid credit; 1 ok, 0 refused
CREATE OR REPLACE FUNCTION devolucion_producto(p_ventaid INT, p_usuario VARCHAR(30), p_productoid VARCHAR(30),
  p_precio DECIMAL(12,2), p_cantidadExistente DECIMAL(12,3), p_cantidadDevolver DECIMAL(12,3)) RETURNS INT MODIFIES SQL DATA
BEGIN
  DECLARE v_cred INT; DECLARE v_vp INT; DECLARE v_ab INT; DECLARE v_t DECIMAL(12,2); DECLARE v_exc DECIMAL(12,2);
  IF p_cantidadDevolver IS NULL OR p_cantidadDevolver<=0 OR p_cantidadDevolver>p_cantidadExistente THEN RETURN 0; END IF;
  SET v_cred=(SELECT credito FROM ventas WHERE ventaid=p_ventaid AND estatus=0);
  IF v_cred IS NULL THEN RETURN 0; END IF;
  SET v_vp=(SELECT venta_productoid FROM ventas_productos WHERE ventaid=p_ventaid AND productoid=p_productoid
              AND precio=p_precio AND cantidad>=p_cantidadDevolver
              ORDER BY cantidad=p_cantidadExistente DESC, venta_productoid LIMIT 1);
  IF v_vp IS NULL THEN RETURN 0; END IF;
  IF abrir_caja(p_usuario)<>0 THEN RETURN 0; END IF;
  UPDATE ventas_productos SET cantidad=cantidad - p_cantidadDevolver
    WHERE venta_productoid=v_vp AND cantidad>=p_cantidadDevolver;
  IF ROW_COUNT()=0 THEN RETURN 0; END IF;
  INSERT INTO ventas_devoluciones (ventaid, productoid, cantidad, precio, fecha, usuario, corteid)
    VALUES (p_ventaid, p_productoid, p_cantidadDevolver, p_precio, NOW(), p_usuario,
            (SELECT corteid FROM cortes WHERE usuario=p_usuario AND estado=0 LIMIT 1));
  UPDATE ventas SET total=total - TRUNCATE(p_precio * p_cantidadDevolver, 2) WHERE ventaid=p_ventaid;
  UPDATE productos SET existencia=existencia + p_cantidadDevolver WHERE productoid=p_productoid AND utiliza_inventario=1;
  IF v_cred=1 THEN
    SET v_exc=-adeudoVenta(p_ventaid);
    refund: WHILE v_exc>0 DO
      SET v_ab=(SELECT av.abonoid FROM abonos_ventas av JOIN abonos a ON a.abonoid=av.abonoid
                  WHERE av.ventaid=p_ventaid AND a.estatus=0 AND av.total>0 ORDER BY av.abonoid DESC LIMIT 1);
      IF v_ab IS NULL THEN LEAVE refund; END IF;
      SET v_t=LEAST(v_exc, (SELECT total FROM abonos_ventas WHERE abonoid=v_ab AND ventaid=p_ventaid));
      IF devolverAbonoVenta(v_ab, p_ventaid, v_t, p_usuario)=0 THEN LEAVE refund; END IF;
      SET v_exc=v_exc - v_t;
    END WHILE;
    IF adeudoVenta(p_ventaid)<=0 THEN UPDATE ventas SET pagada=1 WHERE ventaid=p_ventaid; END IF;
  END IF;
  RETURN 1;
END$$
-- cancelarAbono: cancels an active payment in the canceller's shift and reopens its sales; 1 ok, 0 refused
CREATE OR REPLACE FUNCTION cancelarAbono(p_abonoid INT, p_usuario VARCHAR(30)) RETURNS INT MODIFIES SQL DATA
BEGIN
  IF NOT EXISTS (SELECT 1 FROM abonos WHERE abonoid=p_abonoid AND estatus=0) THEN RETURN 0; END IF;
  IF abrir_caja(p_usuario)<>0 THEN RETURN 0; END IF;
  UPDATE abonos SET estatus=1 WHERE abonoid=p_abonoid AND estatus=0;
  IF ROW_COUNT()=0 THEN RETURN 0; END IF;
  INSERT INTO abonos_cancelados (abonoid, corteid, usuario, fecha)
    VALUES (p_abonoid, (SELECT corteid FROM cortes WHERE usuario=p_usuario AND estado=0 LIMIT 1), p_usuario, NOW())
    ON DUPLICATE KEY UPDATE corteid=VALUES(corteid), usuario=VALUES(usuario), fecha=VALUES(fecha);
  UPDATE ventas v JOIN abonos_ventas av ON av.ventaid=v.ventaid SET v.pagada=0 WHERE av.abonoid=p_abonoid;
  RETURN 1;
END$$
DELIMITER ;
